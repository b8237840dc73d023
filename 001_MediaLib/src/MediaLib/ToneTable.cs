using System;
using System.Collections;
using System.Runtime.InteropServices;
using NLog;


namespace MediaLib
{

	public class ToneTable:System.IDisposable
	{
		public enum ToneId
		{
			None = 0,
			Silence,		// 1
			Dial,			// 2
			Ringing,		// 3
			Handover,		// 4
			Busy,			// 5
			Dissuasion,		// 6 // [Special Tone]
			Congestion,		// 7
			Paging,			// 8
			Facility,		// 9 // [Special Tone]
			Conference,		// 10 // [Special Tone]
			Intrusion,		// 11 // [Special Tone]
			CallWaiting,	// 12
			Hold,			// 13 // [Special Tone]
			Park,			// 14 // [Special Tone]
			Unused_TrunkHold,// 15
			LCR,			// 16 // [Special Tone]
			Unused_RingGenAnalog,// 17
			Unused_DectSync, // 18
			/** Free-Air Music */
			Unused_Music,	// 19
			Unused_SyntMusic,// 20
			VMSingleBeep,	// 21 // [Special Tone]
			VMMultiBeep,	// 22 // [Special Tone]
			DialCFU,		// 23 // [Special Tone]
			/// <summary>
			/// DTMF ids start at 32 so they stay apart from the call-progress ids. Numbering from
			/// here is consecutive through DtmfHash = 47.
			/// </summary>
			Dtmf0 = 32,		// 32 Dtmf part
			Dtmf1,			// 33 Dtmf part
			Dtmf2,			// 34 Dtmf part
			Dtmf3,			// 35 Dtmf part
			Dtmf4,			// 36 Dtmf part
			Dtmf5,			// 37 Dtmf part
			Dtmf6,			// 38 Dtmf part
			Dtmf7,			// 39 Dtmf part
			Dtmf8,			// 40 Dtmf part
			Dtmf9,			// 41 Dtmf part
			DtmfA,			// 42 Dtmf part
			DtmfB,			// 43 Dtmf part
			DtmfC,			// 44 Dtmf part
			DtmfD,			// 45 Dtmf part
			DtmfStar,		// 46 Dtmf part
			DtmfHash,		// 47 Dtmf part
			Undef      = 0xffff,
		};

		public class Frequency {
			public Frequency(int frequency, int volume) {
				this.myFrequency = frequency;

				// Negative -> positive
				this.myVolume = -volume;
			}
			private readonly int myFrequency;
			private readonly int myVolume;
			public int getFrequency() {
				return this.myFrequency;
			}
			public int getVolume() {
				return this.myVolume;
			}
		};

		public class ToneElement {
			public ToneElement(int duration, int numberOfFreq){
				this.myDuration = duration;
				// The array is created with numberOfFreq null slots. Callers fill it through
				// getFrequencies(), which returns the live array.
				this.myFrequencies = new Frequency[numberOfFreq];
			}
			private readonly int myDuration;
			private readonly Frequency[] myFrequencies;
			public int getDuration()
			{
				return this.myDuration;
			}
			public Frequency[] getFrequencies()
			{
				return this.myFrequencies;
			}
		};

		public class Tone {
			/// <summary>
			/// singleShot marks a tone played once rather than repeated; it is marshalled as a
			/// one-byte bool.
			/// </summary>
			public Tone(ToneId toneId, [MarshalAs(UnmanagedType.U1)] bool singleShot){
				this.myToneId = toneId;
				this.mySingleShot = singleShot;
				this.myElements = new ArrayList();
			}
			private readonly ToneId myToneId;
			private readonly bool mySingleShot;
			private readonly ArrayList myElements;
			public ToneId getToneId(){
				return this.myToneId;
			}
			public void addElement(ToneElement tone){
				this.myElements.Add(tone);
			}
			[return: MarshalAs(UnmanagedType.U1)]
			public bool getSingleShot(){
				return this.mySingleShot;
			}
			public ArrayList getElements(){
				return this.myElements;
			}
		};
		
		private ArrayList myTones;

		public ToneTable(){
			this.myTones = new ArrayList();
		}

		private void cleanUp(){
		}


		/// <summary>
		/// The toneId argument is not used; lookup relies on the id stored inside the tone, and
		/// duplicates are kept in insertion order.
		/// </summary>
		public void addTone(ToneId toneId, Tone tone){
			myTones.Add(tone);
		}

		/// <summary>
		/// Linear search returns the first tone added with that id. An unknown id yields a new
		/// empty, repeating Dial tone rather than null, so callers always get an object.
		/// </summary>
		public Tone getTone(ToneId toneId){
			foreach (Tone t in myTones)
			{
				if (t.getToneId() == toneId)
				{
					return t;
				}
			}
			return new Tone(ToneId.Dial, false);
		}

		/// <summary>
		/// Maps a tone id to the generator's tone type. Congestion and Facility share the dial
		/// tone. Ids with no case, including None, Undef and the unused ones, fall back to periodic
		/// ringing.
		/// </summary>
		public static EEMStreamPipeGeneratorType toneToEyeP(ToneTable.ToneId toneId)
		{
			switch (toneId)
			{
				case ToneTable.ToneId.Silence:
					return EEMStreamPipeGeneratorType.esgtToneSilence;
				case ToneTable.ToneId.Dial:
				case ToneTable.ToneId.Congestion:
				case ToneTable.ToneId.Facility:
					return EEMStreamPipeGeneratorType.esgtToneDial;
				case ToneTable.ToneId.Ringing:
					return EEMStreamPipeGeneratorType.esgtTonePeriodicRinging;
				case ToneTable.ToneId.Handover:
					return EEMStreamPipeGeneratorType.esgtToneHangover;
				case ToneTable.ToneId.Busy:
					return EEMStreamPipeGeneratorType.esgtTonePeriodicBusy;
				case ToneTable.ToneId.Dissuasion:
					return EEMStreamPipeGeneratorType.esgtToneDissuasion;
				case ToneTable.ToneId.Paging:
					return EEMStreamPipeGeneratorType.esgtTonePager;
				case ToneTable.ToneId.Conference:
					return EEMStreamPipeGeneratorType.esgtToneConference;
				case ToneTable.ToneId.Intrusion:
					return EEMStreamPipeGeneratorType.esgtToneIntrusion;
				case ToneTable.ToneId.CallWaiting:
					return EEMStreamPipeGeneratorType.esgtToneCallWaiting;
				case ToneTable.ToneId.Hold:
					return EEMStreamPipeGeneratorType.esgtToneHold;
				case ToneTable.ToneId.Park:
					return EEMStreamPipeGeneratorType.esgtTonePark;
				// DTMF keys map by keypad row and column: row 1 is 1,2,3,A, row 2 is 4,5,6,B, row 3
				// is 7,8,9,C and row 4 is *,0,#,D.
				case ToneTable.ToneId.Dtmf0:
					return EEMStreamPipeGeneratorType.esgtToneDTMF4b;
				case ToneTable.ToneId.Dtmf1:
					return EEMStreamPipeGeneratorType.esgtToneDTMF1a;
				case ToneTable.ToneId.Dtmf2:
					return EEMStreamPipeGeneratorType.esgtToneDTMF1b;
				case ToneTable.ToneId.Dtmf3:
					return EEMStreamPipeGeneratorType.esgtToneDTMF1c;
				case ToneTable.ToneId.Dtmf4:
					return EEMStreamPipeGeneratorType.esgtToneDTMF2a;
				case ToneTable.ToneId.Dtmf5:
					return EEMStreamPipeGeneratorType.esgtToneDTMF2b;
				case ToneTable.ToneId.Dtmf6:
					return EEMStreamPipeGeneratorType.esgtToneDTMF2c;
				case ToneTable.ToneId.Dtmf7:
					return EEMStreamPipeGeneratorType.esgtToneDTMF3a;
				case ToneTable.ToneId.Dtmf8:
					return EEMStreamPipeGeneratorType.esgtToneDTMF3b;
				case ToneTable.ToneId.Dtmf9:
					return EEMStreamPipeGeneratorType.esgtToneDTMF3c;
				case ToneTable.ToneId.DtmfA:
					return EEMStreamPipeGeneratorType.esgtToneDTMF1d;
				case ToneTable.ToneId.DtmfB:
					return EEMStreamPipeGeneratorType.esgtToneDTMF2d;
				case ToneTable.ToneId.DtmfC:
					return EEMStreamPipeGeneratorType.esgtToneDTMF3d;
				case ToneTable.ToneId.DtmfD:
					return EEMStreamPipeGeneratorType.esgtToneDTMF4d;
				case ToneTable.ToneId.DtmfStar:
					return EEMStreamPipeGeneratorType.esgtToneDTMF4a;
				case ToneTable.ToneId.DtmfHash:
					return EEMStreamPipeGeneratorType.esgtToneDTMF4c;
				default:
					return EEMStreamPipeGeneratorType.esgtTonePeriodicRinging;
			}
		}

		#region IDISPOSABLE
		/// <summary>Releases resources before the process object is reclaimed by GC. The
		/// <see cref="IDisposable"/> must not be reusable after the Dispose method has been called.</summary>
		protected virtual void Dispose([MarshalAs(UnmanagedType.U1)] bool disposing)
		{
			if (disposing)
			{
				cleanUp(); // Calls class instance clean-up
			}
		}

		public void Dispose()
		{
			// Dispose of the resources (clean up) and don't call Finalize() later on
			Dispose(true);

			// stops the garbage collector from calling Finalize
			GC.SuppressFinalize(this);
		}
		#endregion


	};
}
