namespace Service.CreditHandler.NayaxDto
{
    // JSON bodies of the Nayax Lynx REST API; property names are the wire names.

    public class TokenRequestDto
    {
        public string Usr { get; set; }
        public string Pwd { get; set; }
        public string ExpirationUTC { get; set; }
        public string TokenId { get; set; }
    }

    public class TokenResponseDto
    {
        public string Token { get; set; }
        public string ExpirationUTC { get; set; }
    }

    public class DeclinedResponseDto
    {
        public string code { get; set; }
        public string message { get; set; }
    }
}
