/*
 * Carries the outcome of a login attempt as one of six result kinds plus an integer baseType; the
 * one-argument constructor sets baseType to 255.
 */
namespace App
{
    public class LoginResult
    {
        public enum LoginResultEnu
        {
            /// <summary>
            /// The numeric values are explicit, so reordering the members does not change what each
            /// integer means.
            /// </summary>
            NoValidLicense = 0,
            InvalidCredentials = 1,
            Succeed = 2,
            NoNumber = 3,
            NoAnswerFromPbx = 4,
            Failed = 5
        };

        private LoginResultEnu myType;
        private int myBaseType;

        public LoginResultEnu type
        {
            get { return myType; }
            set { myType = value; }
        }
        public int baseType
        {
            get { return myBaseType; }
            set { myBaseType = value; }
        }
        public LoginResult(LoginResultEnu _type, int _baseType)
        {
            myType = _type;
            myBaseType = _baseType;
        }
        public LoginResult(LoginResultEnu _type)
        {
            myType = _type;
            myBaseType = 255;
        }
    }
}
