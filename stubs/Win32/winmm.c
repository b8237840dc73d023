/* Stands in for winmm.dll (Windows multimedia) under Mono on Linux: the wave device counts of the
   stand-in audio devices, named in MILETRA_AUDIO_DEVICES as a comma list (default
   "Speakers,Microphone"); a name holding "Microphone" is an input device, any other an output. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

static unsigned count(int input)
{
	const char *env = getenv("MILETRA_AUDIO_DEVICES");
	char list[4096], *name, *rest;
	unsigned n = 0;
	snprintf(list, sizeof list, "%s", env ? env : "Speakers,Microphone");
	for (name = strtok_r(list, ",", &rest); name; name = strtok_r(NULL, ",", &rest))
		n += (strstr(name, "Microphone") != NULL) == input;
	return n;
}

unsigned waveInGetNumDevs(void) { return count(1); }
unsigned waveOutGetNumDevs(void) { return count(0); }
