namespace ELDANOR.Data.Api.Helpers
{
    public static class EldanorExceptionCodeHelper
    {
        /// <summary>
        /// The success codes: Success, SuccessCreated, SuccessDelete and Accepted.
        /// </summary>
        public static bool IsSuccessful(this ELDANORExceptionCode code)
        {
            return code == ELDANORExceptionCode.Success || code == ELDANORExceptionCode.SuccessCreated
                || code == ELDANORExceptionCode.SuccessDelete || code == ELDANORExceptionCode.Accepted;
        }
    }
}
