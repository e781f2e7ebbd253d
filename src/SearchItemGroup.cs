/*
 * Groups the search hits of one entity type into a list that starts empty and can be replaced
 * wholesale through its setter.
 */
using System;
using System.Collections.Generic;


namespace QBSearchUI
{
    public class SearchItemGroup
    {
        public EntityTypes Type { get; set; }        

        public List<SearchItem> SearchItemsList
        {
            get { return m_searchItemsList; }
            set { m_searchItemsList = value; }
        }

        
        private List<SearchItem> m_searchItemsList = new List<SearchItem>();
    }
}
