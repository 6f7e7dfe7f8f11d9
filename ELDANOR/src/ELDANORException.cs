/*
 * Defines the application's exception type, which carries an ELDANORExceptionCode next to the
 * usual message and inner exception. The constructors split into two groups: those that take a
 * message or a format with arguments, and those that take only a code, whose message comes from
 * GenerateExceptionMessage. Constructors given a code store it in ExceptionCode after the base
 * constructor has set the message.
 */
using System;

namespace ELDANOR
{
    [Serializable()]
    public class ELDANORException : System.Exception
    {
        /// <summary>
        /// Constructors that take no code leave this at the default value of ELDANORExceptionCode.
        /// </summary>
        public ELDANORExceptionCode ExceptionCode;



        public ELDANORException() : base() { }


        public ELDANORException(string message) : base(message) { }


        /// <summary>
        /// string.Format runs while the exception is being built, so a format with more
        /// placeholders than args throws FormatException instead of producing this exception.
        /// </summary>
        public ELDANORException(string format, params object[] args) : base(string.Format(format, args)) { }


        public ELDANORException(string message, System.Exception innerException) : base(message, innerException) { }

        /// <summary>
        /// Formats the message from format and args and also records the code. The code argument
        /// comes before args, so every trailing value is treated as a format argument.
        /// </summary>
        public ELDANORException(string format, System.Exception innerException, ELDANORExceptionCode ExceptionCode, params object[] args) : base(string.Format(format, args), innerException)
        {
            this.ExceptionCode = ExceptionCode;
        }

        public ELDANORException(string Message, System.Exception innerException, ELDANORExceptionCode ExceptionCode) : base(Message, innerException)
        {
            this.ExceptionCode = ExceptionCode;
        }

        public ELDANORException(string Message, ELDANORExceptionCode ExceptionCode) : base(Message)
        {
            this.ExceptionCode = ExceptionCode;
        }

        /// <summary>
        /// GenerateExceptionMessage is called in the base initializer, before this instance exists,
        /// which is why it has to be static.
        /// </summary>
        public ELDANORException(ELDANORExceptionCode ExceptionCode) : base(GenerateExceptionMessage(ExceptionCode))
        {
            this.ExceptionCode = ExceptionCode;
        }

        public ELDANORException(ELDANORExceptionCode ExceptionCode, System.Exception innerException) : base(GenerateExceptionMessage(ExceptionCode), innerException)
        {
            this.ExceptionCode = ExceptionCode;
        }

        /// <summary>
        /// Maps eleven codes to fixed English text. Every other code falls back to ToString, so an
        /// unlisted member yields its own name and an undefined numeric value yields its digits.
        /// </summary>
        private static string GenerateExceptionMessage(ELDANORExceptionCode ExceptionCode)
        {
            string Msg = "";

            switch (ExceptionCode)
            {
                case ELDANORExceptionCode.UserNotFound:
                    Msg = "User not found";
                    break;

                case ELDANORExceptionCode.GroupNotFound:
                    Msg = "Group not found";
                    break;

                case ELDANORExceptionCode.NotFound:
                    Msg = "Object not found";
                    break;

                case ELDANORExceptionCode.SiteNotFound:
                    Msg = "Site not found";
                    break;

                case ELDANORExceptionCode.AccessDenied:
                    Msg = "Access denied";
                    break;

                case ELDANORExceptionCode.FolderNotFound:
                    Msg = "Folder not found";
                    break;

                case ELDANORExceptionCode.FileNotFound:
                    Msg = "File not found";
                    break;

                case ELDANORExceptionCode.ThresholdExceeded:
                    Msg = "Threshold exceeded";
                    break;

                case ELDANORExceptionCode.WrongOldPassword:
                    Msg = "The old password is incorrect";
                    break;

                case ELDANORExceptionCode.PermissionNotFound:
                    Msg = "Permission not found";
                    break;

                case ELDANORExceptionCode.NotUpdated:
                    Msg = "Record was not updated";
                    break;

                default:
                    Msg = ExceptionCode.ToString();
                    break;
            }

            return Msg;
        }
    }
}
