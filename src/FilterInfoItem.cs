using System.Windows;
namespace QBSearchUI
{
    /// <summary>
    /// Represents an info header for the search result list view
    /// </summary>
    public class FilterInfoItem
    {
        /// <summary>
        /// Creates a new filter info item
        /// </summary>
        public FilterInfoItem()
        {
        }
    }

    /// <summary>
    /// Represents the header that contains the search text, results found (e.g (10/20), results > 0 
    /// and results < 0), time taken to search, and date filter text 
    /// </summary>
    public class HeaderItem : FilterInfoItem
    {
        /// <summary>
        /// Sets the search text in the header
        /// </summary>
        public string Searchtext
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the total results found
        /// </summary>
        public string TotalResults
        {
            get;
            set;
        }

        /// <summary>
        /// Sets the time taken to search
        /// </summary>
        public string Timetaken
        {
            get;
            set;
        }

        /// <summary>
        /// Header values are kept as display strings, so any number or date formatting has to be
        /// done before they are assigned.
        /// </summary>
        public string AmountFilterText
        {
            get;
            set;
        }

        /// <summary>
        /// Holds the date filter text already formatted for display; nothing here checks or parses
        /// it.
        /// </summary>
        public string DateFilterText
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Represents the a section that takes the entity type and corresponding checkbox
    /// </summary>
    public class FilterItem : FilterInfoItem
    {
        /// <summary>
        /// Both check boxes start checked, so a new row includes both entity types until the user
        /// clears one.
        /// </summary>
        bool m_firstFilterIsChecked = true;
        EntityTypes m_firstFilter;
        string m_firstFilterCount;

        bool m_secondFilterIsChecked = true;
        EntityTypes m_secondFilter;
        string m_secondFilterCount;
        /// <summary>
        /// Left unset, this is Visibility.Visible, the enum's zero value, so the second check box
        /// shows unless a caller hides it.
        /// </summary>
        System.Windows.Visibility m_secondFilterVisibility;

        /// <summary>
        /// Sets the checked state of the first check box
        /// </summary>
        public bool FirstFilterIsChecked
        {
            get
            {
                return m_firstFilterIsChecked;
            }
            set
            {
                m_firstFilterIsChecked = value;
            }
        }

        /// <summary>
        /// Sets the entity type for first check box
        /// </summary>
        public EntityTypes FirstFilter
        {
            get
            {
                return m_firstFilter;
            }
            set
            {
                m_firstFilter = value;
            }
        }

        /// <summary>
        /// The count is a string and is shown as given; nothing here requires it to be numeric.
        /// </summary>
        public string FirstFilterCount
        {
            get
            {
                return m_firstFilterCount;
            }
            set
            {
                m_firstFilterCount = value;
            }
        }

        /// <summary>
        /// Sets the checked state of the second check box
        /// </summary>
        public bool SecondFilterIsChecked
        {
            get
            {
                return m_secondFilterIsChecked;
            }
            set
            {
                m_secondFilterIsChecked = value;
            }
        }

        /// <summary>
        /// Sets the corresponding entity type for the second check box
        /// </summary>
        public EntityTypes SecondFilter
        {
            get
            {
                return m_secondFilter;
            }
            set
            {
                m_secondFilter = value;
            }
        }
        public string SecondFilterCount
        {
            get
            {
                return m_secondFilterCount;
            }
            set
            {
                m_secondFilterCount = value;
            }
        }
        /// <summary>
        /// A row that carries only one entity type has to set Collapsed or Hidden here, because the
        /// default shows the second check box.
        /// </summary>
        public System.Windows.Visibility SecondFilterVisibility
        {
            get
            {
                return m_secondFilterVisibility;
            }
            set
            {
                m_secondFilterVisibility = value;
            }
        }
    }

    /// <summary>
    /// Represents the sectoin that has the filter options for the multiple check boxes
    /// </summary>
    public class ActionItem : FilterInfoItem
    {
        /// <summary>
        /// Plain backing field with no change notification, so the view reads it once when it
        /// binds.
        /// </summary>
        string m_filterstring;

        /// <summary>
        /// Sets the filter text ("show the" in the search results page
        /// </summary>
        public string Filterstring
        {
            get
            {
                return m_filterstring;
            }
            set
            {
                m_filterstring = value;
            }
        }

    }
}
