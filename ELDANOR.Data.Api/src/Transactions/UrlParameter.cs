namespace ELDANOR.Data.Api.Transactions
{
    /// <summary>
    /// class for describing an url parameter
    /// </summary>
    public sealed class UrlParameter
    {
        /// <summary>
        /// Encode defaults to true, so values are escaped unless a caller opts out.
        /// </summary>
        public UrlParameter(string name, string value, bool encode = true)
        {
            Name = name;
            Value = value;
            Encode = encode;
        }

        public string Name { get; private set; }
        public string Value { get; private set; }
        
        /// <summary>
        /// Set only at construction, so a parameter cannot change after it is built.
        /// </summary>
        public bool Encode { get; private set; } //Specifies, whether the url parameter should be encoded, by removing special characters and replacing them by code characters
    }
}
