/*
 * Holds the summary of one search run: the query text, the total hit count, the elapsed time, the
 * filter captions, and a list that pairs each entity type with its own hit count. ResultsInfo owns
 * that list, and FilterValuePair is a plain two-value holder.
 */
using System.Collections.Generic;


namespace QBSearchUI
{
    public class ResultsInfo
    {
        public string SearchText { get; set; }

        /// <summary>
        /// Starts as the empty list from the field initializer, so callers can add to it without a
        /// null check unless a null is assigned through this setter.
        /// </summary>
        public List<FilterValuePair> FilterValuePair
        {
            get { return m_filterValuePair; }
            set { m_filterValuePair = value; }
        }

        public int TotalResults { get; set; }
        public string TimeTaken { get; set; }
        public string AmountFilterText { get; set; }
        public string DateFilterText { get; set; }

        public ResultsInfo()
        { }

        /// <summary>
        /// Does not set SearchText, which stays null, and keeps the empty filter list.
        /// </summary>
        public ResultsInfo(int totalResults, string timeTaken, string amountFilterText,string dateFilterText)
        {
            this.TotalResults = totalResults;
            this.TimeTaken = timeTaken;
            this.AmountFilterText = amountFilterText;
            this.DateFilterText = dateFilterText;
        }

        #region Private members

        private List<FilterValuePair> m_filterValuePair = new List<FilterValuePair>();

        #endregion
    }

    /// <summary>
    /// Pairs one entity type with the number of hits found for it.
    /// </summary>
    public class FilterValuePair
    {
        private EntityTypes m_filterEntity;
        private int m_noofResults;

        public EntityTypes FilterEntity
        {
            get { return m_filterEntity; }
            set { m_filterEntity = value; }
        }

        public int NoofResults
        {
            get { return m_noofResults; }
            set { m_noofResults = value; }
        }

        public FilterValuePair(EntityTypes type, int count)
        {
            m_filterEntity = type;
            m_noofResults = count;
        }


    }
}
