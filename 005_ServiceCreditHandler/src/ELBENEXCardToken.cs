namespace Service.CreditHandler
{
    /// <summary>
    /// XML-serializable token and card id pair, read by ToELBENEXCardToken and written by ToXml.
    /// </summary>
    public class ELBENEXCardToken
    {
        public string Token { get; set; }

        public string CardId { get; set; }
    }
}
