using System.Collections.Generic;
using DataModel;
using Newtonsoft.Json;

namespace Service.CreditHandler.Helpers
{
    public static class BalanceExtensions
    {
        /// <summary>
        /// The offline balance as stored-value account info; Attributes is the JSON the service
        /// stored with the balance.
        /// </summary>
        public static AccountInfo ToAccountInfo(this Balance balance)
        {
            return new AccountInfo
            {
                AccountId = balance.AccountId,
                Balance = balance.Amount,
                Attributes = string.IsNullOrEmpty(balance.Attributes)
                    ? new Dictionary<string, string>()
                    : JsonConvert.DeserializeObject<Dictionary<string, string>>(balance.Attributes)
            };
        }
    }
}
