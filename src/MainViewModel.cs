using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Linq;
using System.Xml.Linq;

namespace QBSearchUI
{
    /// <summary>
    /// The date and amount filters of the panel, as the window last set them.
    /// </summary>
    public class AdvancePanelData
    {
        public enum DateFilterOptions
        {
            ALLTIME,
            CUSTOMFROMTO,
            NOTIMEFILTER
        }

        public enum AmountFilterOptions
        {
            NOAMTFILTER,
            EQUALAMTFILTER,
            GREATERAMTFILTER,
            LESSAMTFILTER
        }

        public DateFilterOptions CurrentDateOption { get; set; }
        public AmountFilterOptions CurrentAmountOption { get; set; }
        public DateTime FromDate { get; set; }
        public DateTime ToDate { get; set; }
    }

    /// <summary>
    /// The panel's view model: searches through DataAccess, keeps the hits, narrows them by the
    /// tree node and the check boxes, and tells the window through SearchCommandExecuted what to
    /// redraw: 1001 clears the tree's child nodes, an EntityTypes value puts that kind's node back,
    /// 2001 shows the first page of SearchItems. Nothing on the search path touches a WPF type.
    /// </summary>
    public class MainViewModel : INotifyPropertyChanged, IDisposable
    {
        public const int CLEAR_TREE_COMMAND = 1001;
        public const int SHOW_RESULTS_COMMAND = 2001;

        /// <summary>
        /// The kinds the main search asks for: menu commands come from the host, and attached
        /// documents and leads have searches of their own.
        /// </summary>
        internal static readonly List<EntityTypes> SEARCH_KINDS = Enum.GetValues(typeof(EntityTypes)).Cast<EntityTypes>()
            .Where(kind => kind != EntityTypes.MENU_ITEM && kind != EntityTypes.ATTACHED_DOC && kind != EntityTypes.LEADS).ToList();

        private static readonly CultureInfo enUS = new CultureInfo("en-US");

        private List<SearchItem> allSearchItems = new List<SearchItem>();
        /// <summary>
        /// The kinds of the selected tree node; null stands for All Results.
        /// </summary>
        private List<EntityTypes> treeFilters;
        private HashSet<EntityTypes> uncheckedKinds = new HashSet<EntityTypes>();
        private List<string> searchedTerms = new List<string>();
        private List<FilterInfoItem> filterInfoItems;

        public event EventHandler<ExecutedSearchCommandEventArgs> SearchCommandExecuted;
        public event PropertyChangedEventHandler PropertyChanged;

        public MainViewModel()
        {
            SearchItems = new List<SearchItem>();
            SearchCommand = new RelayCommand(Search);
            ActionCommand = new RelayCommand(action => ((Action)action).Execute());
            FilterCheckCommand = new RelayCommand(FilterChecked);
        }

        public AdvancePanelData advancePanelData { get; private set; }
        public RelayCommand SearchCommand { get; private set; }
        /// <summary>
        /// Runs the Action of a result's link.
        /// </summary>
        public RelayCommand ActionCommand { get; private set; }
        /// <summary>
        /// Runs after a check box of the results header changed.
        /// </summary>
        public RelayCommand FilterCheckCommand { get; private set; }

        /// <summary>
        /// The search box's text.
        /// </summary>
        public string SearchText { get; set; }
        /// <summary>
        /// The amount box's text, as typed ("$" and "," allowed).
        /// </summary>
        public string AmountText { get; set; }

        /// <summary>
        /// The hits that the tree node and the check boxes let through; the window pages them.
        /// </summary>
        public List<SearchItem> SearchItems { get; private set; }
        public List<SearchItemGroup> SearchItemGroups { get; private set; }
        public ResultsInfo ResultsInfo { get; private set; }

        public Array AmountOptions
        {
            get { return Enum.GetValues(typeof(AdvancePanelData.AmountFilterOptions)); }
        }

        public AdvancePanelData.AmountFilterOptions CurrentAmountOption
        {
            get { return advancePanelData.CurrentAmountOption; }
            set { SetAmountFilter(value); }
        }

        public string LastIndexTime
        {
            get { return DataAccess.GetLastIndexTime(); }
        }

        /// <summary>
        /// The results header: a HeaderItem, an ActionItem and FilterItems two kinds to a row. Only
        /// the window reads it, and it is built on the first read after a search, since a
        /// FilterItem holds a WPF Visibility.
        /// </summary>
        public List<FilterInfoItem> FilterInfoItems
        {
            get
            {
                if (filterInfoItems == null && ResultsInfo != null)
                {
                    filterInfoItems = new List<FilterInfoItem>();
                    filterInfoItems.Add(new HeaderItem()
                    {
                        Searchtext = ResultsInfo.SearchText,
                        TotalResults = ResultsInfo.TotalResults.ToString(),
                        Timetaken = ResultsInfo.TimeTaken,
                        AmountFilterText = ResultsInfo.AmountFilterText,
                        DateFilterText = ResultsInfo.DateFilterText
                    });
                    filterInfoItems.Add(new ActionItem() { Filterstring = "Show the results for:" });
                    List<FilterValuePair> pairs = ResultsInfo.FilterValuePair;
                    for (int i = 0; i < pairs.Count; i += 2)
                    {
                        FilterItem filterItem = new FilterItem()
                        {
                            FirstFilter = pairs[i].FilterEntity,
                            FirstFilterCount = pairs[i].NoofResults.ToString(),
                            SecondFilterVisibility = System.Windows.Visibility.Collapsed
                        };
                        if (i + 1 < pairs.Count)
                        {
                            filterItem.SecondFilter = pairs[i + 1].FilterEntity;
                            filterItem.SecondFilterCount = pairs[i + 1].NoofResults.ToString();
                            filterItem.SecondFilterVisibility = System.Windows.Visibility.Visible;
                        }
                        filterInfoItems.Add(filterItem);
                    }
                }
                return filterInfoItems;
            }
        }

        public void SetAdvancePanelData()
        {
            advancePanelData = new AdvancePanelData()
            {
                CurrentDateOption = AdvancePanelData.DateFilterOptions.NOTIMEFILTER,
                CurrentAmountOption = AdvancePanelData.AmountFilterOptions.NOAMTFILTER
            };
        }

        public List<string> GetRecentSearchStrings()
        {
            return DataAccess.GetRecentSearchStrings();
        }

        public void SetCurrentDateFilter(AdvancePanelData.DateFilterOptions option)
        {
            advancePanelData.CurrentDateOption = option;
        }

        public void SetFromDate(DateTime date)
        {
            advancePanelData.FromDate = date.Date;
        }

        public void SetToDate(DateTime date)
        {
            advancePanelData.ToDate = date.Date;
        }

        public void SetAmountFilter(AdvancePanelData.AmountFilterOptions option)
        {
            advancePanelData.CurrentAmountOption = option;
            OnPropertyChanged("CurrentAmountOption");
        }

        public bool IsAmountFilterSelected()
        {
            return advancePanelData.CurrentAmountOption != AdvancePanelData.AmountFilterOptions.NOAMTFILTER;
        }

        /// <summary>
        /// Turns the amount filter back to its default, no amount filter.
        /// </summary>
        public void SetDefaultValueRangeFilter()
        {
            SetAmountFilter(AdvancePanelData.AmountFilterOptions.NOAMTFILTER);
        }

        /// <summary>
        /// Checks every kind's box again, so their hits show on the next page drawn.
        /// </summary>
        public void SelectAllCheckBoxes()
        {
            uncheckedKinds.Clear();
            filterInfoItems = null;
            SearchItems = FilterSearchItems();
            OnPropertyChanged("FilterInfoItems");
        }

        /// <summary>
        /// Back to All Results, with every child node in the tree.
        /// </summary>
        public void SetDefaultTree()
        {
            treeFilters = null;
            RaiseSearchCommandExecuted(CLEAR_TREE_COMMAND);
            // Enum order is the tree's order; the window skips the kinds that have no child node.
            foreach (EntityTypes kind in Enum.GetValues(typeof(EntityTypes)))
            {
                RaiseSearchCommandExecuted((int)kind);
            }
        }

        /// <summary>
        /// Narrows the hits to the kinds of the selected tree node.
        /// </summary>
        public void ResultFilterItems(List<EntityTypes> filters)
        {
            treeFilters = new List<EntityTypes>(filters);
            SearchItems = FilterSearchItems();
            RaiseSearchCommandExecuted(SHOW_RESULTS_COMMAND);
        }

        /// <summary>
        /// Groups one page of hits by kind, in the order the kinds first appear, for displayListBox.
        /// </summary>
        public void CreateFilteredSearchItemsGroup(List<SearchItem> searchItems)
        {
            List<SearchItemGroup> groups = new List<SearchItemGroup>();
            foreach (SearchItem item in searchItems)
            {
                SearchItemGroup group = groups.Find(g => g.Type == item.Type);
                if (group == null)
                {
                    group = new SearchItemGroup() { Type = item.Type };
                    groups.Add(group);
                }
                group.SearchItemsList.Add(item);
            }
            SearchItemGroups = groups;
            OnPropertyChanged("SearchItemGroups");
        }

        /// <summary>
        /// Saves the terms searched in this panel and closes the database.
        /// </summary>
        public void Dispose()
        {
            DataAccess.SaveSearchStrings(searchedTerms);
            searchedTerms.Clear();
            DataAccess.CloseDBConnection();
        }

        /// <summary>
        /// SearchCommand: searches on the box's text with the date and amount filters. With nothing
        /// to search on, or an amount filter without a number, it does nothing; the window has
        /// already shown its prompt or its message.
        /// </summary>
        private void Search(object parameter)
        {
            string text = (SearchText ?? string.Empty).Trim();
            bool dateRange = advancePanelData.CurrentDateOption == AdvancePanelData.DateFilterOptions.CUSTOMFROMTO;
            bool amountFilter = IsAmountFilterSelected();
            string amount = (AmountText ?? string.Empty).Replace("$", "").Replace(",", "").Trim();
            decimal amountValue;
            if (amountFilter && !Decimal.TryParse(amount, NumberStyles.Number, enUS, out amountValue))
            {
                return;
            }
            if (text.Length == 0 && !dateRange && !amountFilter)
            {
                return;
            }

            // DataAccess takes yyyyMMdd and leaves out the To date itself, so the day after it goes.
            string fromDate = dateRange ? advancePanelData.FromDate.ToString("yyyyMMdd", enUS) : string.Empty;
            string toDate = dateRange ? advancePanelData.ToDate.AddDays(1).ToString("yyyyMMdd", enUS) : string.Empty;

            Stopwatch watch = Stopwatch.StartNew();
            List<SearchItem> hits = new List<SearchItem>();
            try
            {
                hits.AddRange(DataAccess.GetDataSearchResults(text, SEARCH_KINDS, fromDate, toDate,
                                                              advancePanelData.CurrentAmountOption, amount));
                if (text.Length > 0 && !dateRange && !amountFilter)
                {
                    hits.AddRange(GetMenuItems(text));
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            watch.Stop();

            if (text.Length > 0)
            {
                searchedTerms.Add(text);
            }

            ResultsInfo = new ResultsInfo(hits.Count, string.Format("{0:0.00} seconds", watch.Elapsed.TotalSeconds),
                amountFilter ? "Amount " + AmountOperator() + " " + amount : string.Empty,
                dateRange ? advancePanelData.FromDate.ToShortDateString() + " - " + advancePanelData.ToDate.ToShortDateString() : string.Empty);
            ResultsInfo.SearchText = text;
            List<EntityTypes> kinds = hits.Select(hit => hit.Type).Distinct().OrderBy(kind => kind).ToList();
            foreach (EntityTypes kind in kinds)
            {
                ResultsInfo.FilterValuePair.Add(new FilterValuePair(kind, hits.Count(hit => hit.Type == kind)));
            }

            allSearchItems = hits;
            treeFilters = null;
            uncheckedKinds.Clear();
            filterInfoItems = null;
            SearchItems = FilterSearchItems();

            RaiseSearchCommandExecuted(CLEAR_TREE_COMMAND);
            foreach (EntityTypes kind in kinds)
            {
                RaiseSearchCommandExecuted((int)kind);
            }
            RaiseSearchCommandExecuted(SHOW_RESULTS_COMMAND);
            OnPropertyChanged("FilterInfoItems");
        }

        private string AmountOperator()
        {
            switch (advancePanelData.CurrentAmountOption)
            {
                case AdvancePanelData.AmountFilterOptions.GREATERAMTFILTER:
                    return ">";
                case AdvancePanelData.AmountFilterOptions.LESSAMTFILTER:
                    return "<";
                default:
                    return "=";
            }
        }

        /// <summary>
        /// The host's menu commands that match the text. The host answers with
        /// &lt;MenuItems&gt;&lt;MenuItem Id Name Info IsAvailable CanLaunch Weight/&gt;...&lt;/MenuItems&gt;.
        /// </summary>
        private static List<SearchItem> GetMenuItems(string text)
        {
            List<SearchItem> menuItems = new List<SearchItem>();
            FeatureSearchQueryParserResult query = FeatureSearchQueryParse.GetFeatureSearchQuery(text);
            string resultXML;
            if (query.IsValid && QBDataRetrieverProxy.GetFeatureSearchData(out resultXML, string.Concat(query.ExactMatchQuery))
                && !string.IsNullOrEmpty(resultXML))
            {
                foreach (XElement menu in XElement.Parse(resultXML).Elements("MenuItem"))
                {
                    menuItems.Add(new MenuItem((int)menu.Attribute("Id"), (string)menu.Attribute("Name"), (string)menu.Attribute("Info"),
                        (string)menu.Attribute("IsAvailable") == "1", (string)menu.Attribute("CanLaunch") == "1", (int)menu.Attribute("Weight")));
                }
            }
            return menuItems;
        }

        /// <summary>
        /// Only the window calls this, through the check boxes of the results header.
        /// </summary>
        private void FilterChecked(object parameter)
        {
            uncheckedKinds.Clear();
            foreach (FilterItem filterItem in filterInfoItems.OfType<FilterItem>())
            {
                if (!filterItem.FirstFilterIsChecked)
                {
                    uncheckedKinds.Add(filterItem.FirstFilter);
                }
                if (!filterItem.SecondFilterIsChecked)
                {
                    uncheckedKinds.Add(filterItem.SecondFilter);
                }
            }
            SearchItems = FilterSearchItems();
            RaiseSearchCommandExecuted(SHOW_RESULTS_COMMAND);
        }

        private List<SearchItem> FilterSearchItems()
        {
            return allSearchItems.Where(item => (treeFilters == null || treeFilters.Contains(item.Type))
                                                && !uncheckedKinds.Contains(item.Type)).ToList();
        }

        private void RaiseSearchCommandExecuted(int command)
        {
            if (SearchCommandExecuted != null)
            {
                SearchCommandExecuted(this, new ExecutedSearchCommandEventArgs(command));
            }
        }

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
