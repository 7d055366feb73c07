/*
 * Builds the results-page URL for a search from the config, the module, the query and, unless
 * loginIp is true, the user's login and password.
 */
using System.Web;

namespace Search_Gadget
{
    static class UrlSearch
    {
        public static string Load(Config config, User user, Module module, string query, bool loginIp, bool useSynonyms)
        {
            // The two formats differ only in the user and passw parameters. The query, login and
            // password are URL-encoded, so "a b" becomes "a+b". config.Url, ResultsPage, Tab and
            // SearchPage go in as they are, and useSynonyms is written as "True" or "False".
            var url = loginIp
                ? string.Format("{0}/Content/{1}?queryText={2}&synonym={3}&tabs={4}&actualDoc=1&activeTab=0&orderBy=0&showNavigationBar=True&ubs=btnGadget&searchPage={5}",
                config.Url, module.ResultsPage, HttpUtility.UrlEncode(query), useSynonyms, module.Tab, module.SearchPage)
                : string.Format("{0}/Content/{1}?queryText={2}&synonym={3}&tabs={4}&actualDoc=1&activeTab=0&orderBy=0&showNavigationBar=True&user={5}&passw={6}&ubs=btnGadget&searchPage={7}",
                config.Url, module.ResultsPage, HttpUtility.UrlEncode(query), useSynonyms, module.Tab, HttpUtility.UrlEncode(user.Login), HttpUtility.UrlEncode(user.Password), module.SearchPage);

            // Both matter parameters are added together, and only when both values are non-empty.
            if (!string.IsNullOrEmpty(module.Matter) && !string.IsNullOrEmpty(module.MatterKey))
            {
                url += string.Format("&matter={0}&matterKey={1}", HttpUtility.UrlEncode(module.Matter), HttpUtility.UrlEncode(module.MatterKey));
            }
            return url;
        }
    }

    class User
    {
        public string Login { get; set; } 
        public string Password { get; set; } 

        public User(string login, string password)
        {
            Login = login;
            Password = password;
        }
    }
}
