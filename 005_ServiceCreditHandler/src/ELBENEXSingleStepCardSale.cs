/*
 * Plain data holders for card registration. CardRegistration carries the cardholder, contact and
 * login details sent to the card service, and CardRegistrationResult pairs a RegistrationResult
 * with a message.
 */
namespace Service.CreditHandler
{
	public class CardRegistration
	{
		public string CardNumber { get; set; }
		public string CardSecurityCode { get; set; }
		/// <summary>
		/// CommunicationType decides whether EmailAddress or MobileNumber is used as the
		/// registration user id.
		/// </summary>
		public CardRegistrationCommunicationType CommunicationType { get; set; }
		public string EmailAddress { get; set; }
		public string MobileNumber { get; set; }
		public int MobileCarrierId { get; set; }
		public string FirstName { get; set; }
		public string LastName { get; set; }
		public string Address { get; set; }
		public string City { get; set; }
		public string State { get; set; }
		public string PostalCode { get; set; }
		public string Country { get; set; }
		public string Password { get; set; }
	}

	public class CardRegistrationResult
	{
		public RegistrationResult RegistrationResult { get; set; }
		public string Message { get; set; }
	}
}
