// Stand-in for CyberLock.API, the maker's account and licence client (its server is not available).
// It always refuses: every login, registration and account request fails with a refusal, and
// nobody is ever logged in. No key, account or date passes a trial, expiry or seat check.
using System;

namespace CyberLock.API
{
    using CyberLock.API.Entities;

    public class CyberLockApi
    {
        private const string Refusal = "The account service refused the request.";

        public CyberLockApi(string baseUrl)
        {
            BaseUrl = baseUrl;
        }

        public string BaseUrl { get; }
        public string UserAgent { get; set; }
        public string MachineKey { get; set; }
        public bool IsUserLoggedIn => false;

        public void Login(string email, string password, string productKey) => throw new UnauthorizedAccessException(Refusal);

        public void LoginAsFree(string email) => throw new UnauthorizedAccessException(Refusal);

        public void Logout()
        {
            MachineKey = null;
        }

        public void RegisterDevice(string version) => throw new UnauthorizedAccessException(Refusal);

        public AccountData GetAccountData() => throw new UnauthorizedAccessException(Refusal);

        public UpdateInfo CheckForUpdates() => throw new UnauthorizedAccessException(Refusal);
    }
}

namespace CyberLock.API.Entities
{
    using System;

    public enum AccountType
    {
        Free = 0,
        Pro = 1
    }

    public class AccountData
    {
        public DateTime? DateExpires { get; set; }
        public int Quantity { get; set; }
        public int MaxQuantity { get; set; }
        public AccountType TypeValue { get; set; }
    }

    public class UpdateInfo
    {
    }

    public class LLMMessagesConfig
    {
    }

    public class HttpHelper
    {
    }

    public class Theme
    {
    }
}

namespace CyberLock.API.Helpers
{
    public class HttpHelper
    {
    }
}
