/*
 * Holds one search module read from the config XML; UrlSearch.Load puts its Tab, ResultsPage and
 * SearchPage into the URL, and adds Matter and MatterKey only when both have values.
 */
using System;

namespace Search_Gadget
{
    [Serializable]
    public class Module
    {
        public string Tab { get; set; }

        public string Name { get; set; }

        public string ResultsPage { get; set; }

        public string SearchPage { get; set; }

        public string Matter { get; set; }

        public string MatterKey { get; set; }
    }
}
