/*
 * Drives a search panel for a shared MainViewModel: a combo box for the search text with recent
 * terms, from and to date pickers, an amount box, a tree of result types and a result list shown
 * twenty at a time. User actions check the input, set filters on the view model and switch which
 * info panel is visible. The view model answers through its SearchCommandExecuted event, which
 * rebuilds the tree's child nodes and shows the first page of results. Selecting a tree node
 * gathers the matching entity types and asks the view model to filter the results to them. A
 * window message hook, added on Loaded, handles cut, copy, paste, right clicks and focus requests
 * for the search text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Interop;
using DatePicker = Microsoft.Windows.Controls.DatePicker;
/************************************************************************************
*   DESCRIPTION : Contains the emthods to creat and display the Search Window, 
*                 create a WPF window, 
*   MODULE      : Search UI Window 
*************************************************************************************/
namespace QBSearchUI
{
public partial class MainSearchWindow :UserControl
    {
        #region private members
        /// <summary>
        /// Standard Win32 message numbers that WndProc compares against: paste, copy, cut, right
        /// button down and set focus.
        /// </summary>
        public const int WM_PASTE = 0x302;
        public const int WM_COPY = 0x301;
        public const int WM_CUT = 0x300;
        public const int WM_RBUTTONDOWN = 0x0204;
        public const int WM_SETFOCUS = 0x0007;
        /// <summary>
        /// Recent search strings read once from the view model in the constructor; the combo box
        /// gets them as its items each time its drop-down opens.
        /// </summary>
        private List<string> recentSearchTerms;
        /// <summary>
        /// True while the search text is being typed, false while the Up and Down keys walk the
        /// drop-down; while false, TextChanged puts the caret at the end of the text.
        /// </summary>
        private bool newtext;
        /// <summary>
        /// Position in the drop-down reached with the arrow keys. -1 means no item and is set by a
        /// mouse down on the text or by any key other than Up, Down and Return; the field starts at
        /// 0.
        /// </summary>
        private int index;
        /// <summary>
        /// One view model shared through this static field; the constructor replaces it with a
        /// fresh instance, and ReleaseViewModelInstance disposes it and sets it back to null.
        /// </summary>
        public static MainViewModel mainViewModel = null;
        /// <summary>
        /// Scratch list filled by SearchTree_SelectedItemChanged with the entity types of the
        /// selected node, handed to the view model, then cleared.
        /// </summary>
        private List<EntityTypes> mSelectedFilters;
        /// <summary>
        /// Set when a from or to date has been taken from its picker, and cleared on Return when
        /// that picker's text is empty; Return starts a date search only while both flags are true.
        /// </summary>
        private bool fromDateEntered = true;
        private bool toDateEntered = true;
        /// <summary>
        /// Number of results counted when ShowMoreSearchData ran; ShowMoreResults_Click pages
        /// against this count, not against the live list.
        /// </summary>
        int SearchItemResultCount = 0;
        /// <summary>
        /// The results shown so far, growing by up to twenty per page; the whole list is handed to
        /// the view model after each page.
        /// </summary>
        public List<SearchItem> filteredSearchItemList;
        /// <summary>
        /// Index of the first result of the last page added: 0 after ShowMoreSearchData, then 20,
        /// 40 and so on.
        /// </summary>
        int nShowCount = 0;
        #endregion
        #region public members
        /// <summary>
        /// Set to false by ClearAdvanceSearchClick.
        /// </summary>
        public bool AdvanceSearchClicked { get; set; }
        public bool IsAdavnaceSearchOn { get; set; }
        #endregion
        #region constructor
        /// <summary>
        /// Sets up the view model before InitializeComponent, so the bindings built from the markup
        /// find the DataContext and its advance panel data. It then puts filters and panels in
        /// their starting state: all time, no amount filter, every check box ticked, the default
        /// tree and the loading panel shown.
        /// </summary>
        public MainSearchWindow()
        {
            // Clearing the static field first makes GetViewModelInstance build a new view model,
            // so each new window gets its own instance rather than one left behind by an earlier
            // window.
            mainViewModel = null;
            mainViewModel = GetViewModelInstance();
            
            // Subscribed before any search can run, so the tree and result panels hear every
            // command the view model raises.
            mainViewModel.SearchCommandExecuted+=new EventHandler<ExecutedSearchCommandEventArgs>(mainViewModel_SearchCommandExecuted);
            mSelectedFilters = new List<EntityTypes>();
            this.DataContext = mainViewModel;
            mainViewModel.SetAdvancePanelData();
            // Read once here; terms added to the view model later reach the drop-down only if
            // GetRecentSearchStrings returns the same list object.
            recentSearchTerms = mainViewModel.GetRecentSearchStrings();
           
            
            InitializeComponent();
            // Runs after InitializeComponent because the combo box only exists once the markup has
            // been loaded.
            searchComboBox.Focus();
            newtext = true;
            mainViewModel.SetCurrentDateFilter(AdvancePanelData.DateFilterOptions.ALLTIME);
            mainViewModel.SetAmountFilter(AdvancePanelData.AmountFilterOptions.NOAMTFILTER);
            // Placeholder text; AmountTextBox_GotFocus and AmountTextBox_LostFocus compare against
            // this same string to clear and restore it.
            AmountTextBox.Text = "enter amount";
            mainViewModel.SelectAllCheckBoxes();
            mainViewModel.SetDefaultTree();
            // The loading panel stays up until the view model reports results, or until Loaded
            // finds the search text empty and shows the prompt panel instead.
            loadingGifInfoPanel.Visibility = Visibility.Visible;
            HowToShowMoreOptions.Visibility = Visibility.Hidden;
            displayListBox.Visibility = Visibility.Collapsed;
            presearchInfoPanel.Visibility = Visibility.Collapsed;
            noResultsInfoPanel.Visibility = Visibility.Collapsed;
            noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;

            

        }
        #endregion
        #region methods
        #region viewmodel related 
        //handle the Search Executed event from viewmodel
        void mainViewModel_SearchCommandExecuted(object sender, ExecutedSearchCommandEventArgs e)
        {
           
            // The command is a clear-the-tree command, a show-results command, or an entity type
            // whose node belongs in the tree. Any other integer is cast to EntityTypes and,
            // matching no case, changes nothing.
            int command =e.Command;

            // Empties the three grouping nodes so the nodes for the next search's hit types can be
            // added back.
            if (command == MainViewModel.CLEAR_TREE_COMMAND)
            {
                // Focus goes to the all-results node before the child nodes it might be on are
                // removed.
                AllResultsNode.Focus();
                
                //Clear previously added tree items
                TransactionNode.Items.Clear();
                ItemsNode.Items.Clear();
                OtherNode.Items.Clear();
                
            }
            else if (command == MainViewModel.SHOW_RESULTS_COMMAND)
            {
                // Fills the first page of results before the panels are switched, so the list is
                // ready when it becomes visible.
                ShowMoreSearchData();
                // The hits, else the panel that says why there are none: the date range, the
                // tree or the check boxes leaving none of the hits found, or no hits at all.
                bool found = mainViewModel.SearchItems.Count > 0;
                // Chooses the empty panel. With a custom date range it is the date-range panel;
                // otherwise it is the filter panel when the search found hits overall
                // (TotalResults above 0) but none are left in SearchItems, and the plain
                // no-results panel when nothing was found. Example: no date range, TotalResults 12
                // and an empty SearchItems gives noFilterResultsInfoPanel.
                StackPanel noResultsPanel = mainViewModel.advancePanelData.CurrentDateOption == AdvancePanelData.DateFilterOptions.CUSTOMFROMTO ? noResultsDateRangeInfoPanel
                    : (mainViewModel.ResultsInfo != null && mainViewModel.ResultsInfo.TotalResults > 0 ? noFilterResultsInfoPanel : noResultsInfoPanel);
                // Every panel is collapsed first so that only one, the list or the chosen empty
                // panel, ends up visible.
                loadingGifInfoPanel.Visibility = Visibility.Collapsed;
                presearchInfoPanel.Visibility = Visibility.Collapsed;
                noResultsInfoPanel.Visibility = Visibility.Collapsed;
                noResultsDateRangeInfoPanel.Visibility = Visibility.Collapsed;
                noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;
                displayListBox.Visibility = found ? Visibility.Visible : Visibility.Collapsed;
                // The chosen panel shows only when SearchItems is empty.
                noResultsPanel.Visibility = found ? Visibility.Collapsed : Visibility.Visible;
            }
            else
            {
                // Each node is a single element from the markup, and a WPF element can sit in only
                // one Items collection, so a group must be cleared by CLEAR_TREE_COMMAND before
                // the same type is reported again.
                EntityTypes entityType = (EntityTypes)command;
                switch (entityType)
                {
                    
                  
                    case EntityTypes.BILL:
                        TransactionNode.Items.Add(BillsNode);
                        break;
                    case EntityTypes.BILL_CCARD:
                        TransactionNode.Items.Add(BillCCardsNode);
                        break;
                    case EntityTypes.BILL_CREDITS:
                        TransactionNode.Items.Add(BillCreditsNode);
                        break;
                    case EntityTypes.BILL_PAYMENTS:
                        TransactionNode.Items.Add(BillPaymentsNode);
                        break;
                    case EntityTypes.BUILD_ASSEMBLY:
                        TransactionNode.Items.Add(BuildAssemblyNode);
                        break;
                    case EntityTypes.CHECK:
                        TransactionNode.Items.Add(ChecksNode);
                        break;
                    case EntityTypes.CCARD_CREDITS:
                        TransactionNode.Items.Add(CCardCreditsNode);
                        break;
                    case EntityTypes.CCARD_REFUND:
                        TransactionNode.Items.Add(CCardRefundsNode);
                        break;
                    case EntityTypes.CREDIT_CARDCHARGE:
                        TransactionNode.Items.Add(CreditCardChargesNode);
                        break;
                    case EntityTypes.CREDIT_MEMO:
                        TransactionNode.Items.Add(CreditMemosNode);
                        break;
                    case EntityTypes.DEPOSIT:
                        TransactionNode.Items.Add(DepositsNode);
                        break;
                    case EntityTypes.ESTIMATE:
                        TransactionNode.Items.Add(EstimatesNode);
                        break;
                    case EntityTypes.INVENTORY_ADJUSTMENT:
                        TransactionNode.Items.Add(InventoryAdjustmentNode);
                        break;
                    case EntityTypes.INVENTORY_TRANSFER:
                        TransactionNode.Items.Add(InventoryTransfersNode);
                        break;
                    case EntityTypes.INVOICE:
                        TransactionNode.Items.Add(InvoicesNode);
                        break;
                    case EntityTypes.ITEM_RECEIPTS:
                        TransactionNode.Items.Add(ItemReceiptsNode);
                        break;
                    case EntityTypes.JOURNAL_ENTRY:
                        TransactionNode.Items.Add(JournalsNode);
                        break;
                    case EntityTypes.LIABILITY_ADJUSTMENT:
                        TransactionNode.Items.Add(LiabilityAdjustmentsNode);
                        break;
                    case EntityTypes.PAYCHECK:
                        TransactionNode.Items.Add(PaychecksNode);
                        break;
                    case EntityTypes.PAYROLL_LIABILITY_CHECK:
                        TransactionNode.Items.Add(PayrollLiabilityCheckNode);
                        break;
                    case EntityTypes.PAYMENT:
                        TransactionNode.Items.Add(PaymentsNode);
                        break;
                    case EntityTypes.PURCHASE_ORDER:
                        TransactionNode.Items.Add(PurchaseOrdersNode);
                        break;
                    case EntityTypes.SALES_ORDER:
                        TransactionNode.Items.Add(SalesOrdersNode);
                        break;
                    case EntityTypes.SALES_RECEIPT:
                        TransactionNode.Items.Add(SalesReceiptsNode);
                        break;
                    case EntityTypes.STATEMENT_CHARGE:
                        TransactionNode.Items.Add(StatementChargesNode);
                        break;
                    case EntityTypes.TRANSFERS:
                        TransactionNode.Items.Add(TransfersNode);
                        break;
                    case EntityTypes.YTD_ADJUSTMENT:
                        TransactionNode.Items.Add(YTDAdjustmentsNode);
                        break;
                    // Payroll items go under the items group, not the transactions group.
                    case EntityTypes.PAYROLL_ITEM:
                        ItemsNode.Items.Add(PayrollItemNode);
                        break;

                    // These last types go under the other group.
                    case EntityTypes.PRICE_LEVEL:
                        OtherNode.Items.Add(TreePriceLevelItem);
                        break;
                    case EntityTypes.TIME_ACTIVITY:
                        OtherNode.Items.Add(TreeTimeActItem);
                        break;
                    case EntityTypes.TODO_LIST:
                        OtherNode.Items.Add(TreeToDoListItem);
                        break;
                    case EntityTypes.OTHER_NAMES:
                        OtherNode.Items.Add(TreesOtherNamesItem);
                        break;
                    case EntityTypes.MENU_ITEM:
                        OtherNode.Items.Add(TreeMenuItem);
                        break;
                }
            }
         }
        /// <summary>
        /// Returns the shared view model, or a new one when there is none. The new one isn't stored
        /// here, so the caller must assign it to mainViewModel, as the constructor does.
        /// </summary>
        public static MainViewModel GetViewModelInstance()
        {
           if (MainSearchWindow.mainViewModel == null)
           {
               return new MainViewModel();
           }
           else
           {
               return MainSearchWindow.mainViewModel;
           }
        }
        /// <summary>
        /// Disposes the shared view model and clears the field, so the next GetViewModelInstance
        /// call builds a new one. An instance must exist, because the field is used without a null
        /// check.
        /// </summary>
        public static void ReleaseViewModelInstance()
        {
            MainSearchWindow.mainViewModel.Dispose();
            MainSearchWindow.mainViewModel = null;
        }
        #endregion
        
        private void AdvanceSearchClick(object sender, RoutedEventArgs e)
        {
           
        }
        //To receive any win events sent by the app
       
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // FromVisual only works after the control sits in a window, which is why the hook is
            // added in Loaded and not in the constructor. A hook added by an earlier Loaded event
            // is removed first, so the window has one.
            HwndSource _source = (HwndSource)HwndSource.FromVisual(this);
            _source.RemoveHook(new HwndSourceHook(WndProc));
            _source.AddHook(new HwndSourceHook(WndProc));
            // Places the search context menu relative to the combo box;
            // HandleRightClickforSearchTextBox opens it on a right click.
            searchContextMenu.PlacementTarget = searchComboBox;

            // The editable combo box keeps its text in the template part PART_EditableTextBox,
            // which exists only once the template is applied, so it is looked up here and focused
            // directly.
            TextBox searchComboBoxtxt = searchComboBox.Template.FindName("PART_EditableTextBox", searchComboBox) as TextBox;
            searchComboBoxtxt.Focus();
            // An empty search box shows the prompt panel; with text already present, the loading
            // panel stays up for the search in progress.
            if (searchComboBox.Text == null || searchComboBox.Text.Equals(""))
            {
                presearchInfoPanel.Visibility = Visibility.Visible;
                displayListBox.Visibility = Visibility.Collapsed;
                noResultsInfoPanel.Visibility = Visibility.Collapsed;
                noResultsDateRangeInfoPanel.Visibility = Visibility.Collapsed;
                loadingGifInfoPanel.Visibility = Visibility.Collapsed;
                noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;
                HowToShowMoreOptions.Visibility = Visibility.Hidden;
            }
            else
            {
                loadingGifInfoPanel.Visibility = Visibility.Visible;
                displayListBox.Visibility = Visibility.Collapsed;
                presearchInfoPanel.Visibility = Visibility.Collapsed;
                noResultsInfoPanel.Visibility = Visibility.Collapsed;
                noResultsDateRangeInfoPanel.Visibility = Visibility.Collapsed;
                noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;
                HowToShowMoreOptions.Visibility = Visibility.Hidden;
            }

            //loading icon on datepicker
            Button buttonFromDate = (Button)FromDatePicker.Template.FindName("PART_Button", FromDatePicker);
            // Both date pickers get their drop-down button template from MainContainer's
            // resources. This can only be done here, once the template parts exist.
            buttonFromDate.Template =
             (ControlTemplate)MainContainer.FindResource("DatePickerButtonTemplate");
            Button buttonToDate = (Button)ToDatePicker.Template.FindName("PART_Button", ToDatePicker);
            buttonToDate.Template =
             (ControlTemplate)MainContainer.FindResource("DatePickerButtonTemplate");
        }


        /// <summary>
        /// Runs for every message that reaches the window, not just those for the search box. For
        /// cut, copy and paste, a wParam of 1 is answered as a query: when the action is possible
        /// (text on the clipboard to paste, text in the search box to copy or cut) the hook marks
        /// it handled and returns the same wParam, otherwise it returns zero. A wParam of 0 carries
        /// the action out on the search box's text part. Everything else returns zero.
        /// </summary>
        private IntPtr WndProc(IntPtr hwnd, int msg, IntPtr wParam, IntPtr lParam, ref bool handled)
        {
            if (msg.Equals(WM_PASTE))
            {
                int wParamint = wParam.ToInt32();
                if (wParamint.Equals(1))
                {
                    if (Clipboard.ContainsText())
                    {
                        // Handled stops further processing of the query, and the nonzero return
                        // value is the answer.
                        handled = true;
                        return wParam;
                    }
                    else
                    {
                        // Zero with handled left false lets the query go on to the window's normal
                        // processing.
                        return IntPtr.Zero;
                    }
                }
            }
            if (msg.Equals(WM_COPY))
            {
                int wParamint = wParam.ToInt32();
                if (wParamint.Equals(1))
                {
                    // Copy and cut are possible only when the search box holds at least one
                    // character.
                    if (searchComboBox.Text != null && searchComboBox.Text.Length > 0)
                    {
                        handled = true;
                        return wParam;
                    }
                    else
                    {
                        return IntPtr.Zero;
                    }
                }
            }
            if (msg.Equals(WM_CUT))
            {
                int wParamint = wParam.ToInt32();
                if (wParamint.Equals(1))
                {
                    if (searchComboBox.Text != null && searchComboBox.Text.Length > 0)
                    {
                        handled = true;
                        return wParam;
                    }
                    else
                    {
                        return IntPtr.Zero;
                    }
                }
            }

            // A wParam of 0 carries out the paste into the search box's text part; the TextBox
            // takes the clipboard's text itself.
            if (msg.Equals(WM_PASTE))
            {
                int wParamint = wParam.ToInt32();
                if (wParamint.Equals(0))
                {
                    TextBox searchComboBoxtxt = searchComboBox.Template.FindName("PART_EditableTextBox", searchComboBox) as TextBox;
                    searchComboBoxtxt.Paste();
                }
            }
            // Copy and cut with wParam 0 act on the current selection in the search box's text
            // part.
            if (msg.Equals(WM_COPY))
            {
                int wParamint = wParam.ToInt32();
                if (wParamint.Equals(0))
                {
                    TextBox searchComboBoxtxt = searchComboBox.Template.FindName("PART_EditableTextBox", searchComboBox) as TextBox;
                    searchComboBoxtxt.Copy();
                }
            }
            if (msg.Equals(WM_CUT))
            {
                int wParamint = wParam.ToInt32();
                if (wParamint.Equals(0))
                {
                    TextBox searchComboBoxtxt = searchComboBox.Template.FindName("PART_EditableTextBox", searchComboBox) as TextBox;
                    searchComboBoxtxt.Cut();
                }
            }


            // Any right button down in the window is marked handled, which blocks the default
            // right click everywhere; the menu itself opens only when the pointer is over the
            // search combo box.
            if (msg.Equals(WM_RBUTTONDOWN))
            {
                HandleRightClickforSearchTextBox();
                handled = true;
            }

            if (msg.Equals(WM_SETFOCUS))
            {
                int wParamint = wParam.ToInt32();
                // A wParam of -1 sends focus to the search combo box.
                if (wParamint.Equals(-1))
                {
                    searchComboBox.Focus();
                    handled = true;
                }
            }


            // Zero is returned for every message not answered above, including cut, copy and paste
            // done with wParam 0.
            return IntPtr.Zero;

        }

        /// <summary>
        /// Opens searchContextMenu, which Loaded placed on the combo box, only while the pointer is
        /// over the combo box; right clicks elsewhere open nothing.
        /// </summary>
        private void HandleRightClickforSearchTextBox()
        {
            if (searchComboBox.IsMouseOver)
            {
                searchContextMenu.IsOpen = true;
            }
        }

        private void SearchTextBox_MouseDown(object sender, MouseButtonEventArgs e)
        {
           
                // Clicking the text resets the arrow key position, so the next Down selects the
                // first recent term.
                index = -1;
        }

        /// <summary>
        /// Walks the drop-down with the arrow keys and tracks whether the text is typed or picked.
        /// Down moves index forward but never past the last item: with three items, index goes -1,
        /// 0, 1, 2 and stays at 2. Up moves it back but not below 0 and copies the selected item's
        /// text into the box; from -1, Up does nothing. Return changes no state. Any other key
        /// marks the text as new and resets index to -1.
        /// </summary>
        private void searchComboBox_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Down)
            {
                // Text picked with the keys isn't typed text, so TextChanged moves the caret to
                // the end.
                newtext = false;
                if (index < searchComboBox.Items.Count - 1)
                {
                    index++;
                    searchComboBox.SelectedIndex = index;
                }
            }
            else if (e.Key == Key.Up)
            {
                newtext = false;
                if (index >= 0)
                {
                    if (index > 0)
                    {
                        index--;
                    }
                    // Reselected even at 0, so Up on the first item keeps it selected and rewrites
                    // the text from it.
                    searchComboBox.SelectedIndex = index;
                    if (searchComboBox.SelectedItem != null)
                    {
                        searchComboBox.Text = searchComboBox.SelectedItem.ToString();
                    }
                }
            }
            else if (e.Key == Key.Return) { }
        else
        {
            // possibly new text
            newtext = true;
            index = -1;
        }

            // Passes the event on to the control's own OnPreviewKeyUp after the combo box
            // handling.
            this.OnPreviewKeyUp(e);
        }

        private void searchComboBox_OnDropDown(object sender, EventArgs e)
        {
            // Reassigned on every drop-down, so the list shown is the one loaded in the
            // constructor.
            searchComboBox.ItemsSource = recentSearchTerms;
        }

        private void searchComboBox_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Only text set by the arrow keys gets the caret moved. Select with the text length
            // and zero puts the caret after the last character with nothing selected, so typing
            // continues at the end.
            if (!newtext)
            {
                TextBox searchComboBoxtxt = searchComboBox.Template.FindName("PART_EditableTextBox", searchComboBox) as TextBox;
                searchComboBoxtxt.Select(searchComboBoxtxt.Text.Length, 0);    
            }
        }
        
        private void CloseButtonClick(object sender, RoutedEventArgs e)
        {
        }
        /// <summary>
        /// Takes the from date from the picker's text when focus leaves it. Text that doesn't parse
        /// is ignored and the view model keeps its previous from date, but fromDateEntered is set
        /// either way.
        /// </summary>
        private void DatePicker1LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime dt = DateTime.Parse(FromDatePicker.Text);
                mainViewModel.SetFromDate(dt);
            }
            catch (Exception ) { }
            
            
            fromDateEntered = true;
        }


        /// <summary>
        /// Same as DatePicker1LostFocus, for the to date.
        /// </summary>
        private void DatePicker2LostFocus(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime dt = DateTime.Parse(ToDatePicker.Text);
                mainViewModel.SetToDate(dt); 
            }
            catch (Exception ){}
            toDateEntered = true;
            
        }
        /// <summary>
        /// Both pickers share DatePickerPreviewKeyDown; the id 1 or 2 says which date the key press
        /// is for.
        /// </summary>
        private void DatePicker1PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DatePickerPreviewKeyDown(sender, e, 1);
        }
        private void DatePicker2PreviewKeyDown(object sender, KeyEventArgs e)
        {
            DatePickerPreviewKeyDown(sender, e, 2);
        }
        /// <summary>
        /// Blanks the picker given by id when the from date is later than the to date, so only the
        /// picker just edited is cleared. If either text doesn't parse, the exception is swallowed
        /// and nothing changes. Example: from the 10th and to the 5th of a month, with id 2, keeps
        /// the from date and empties the to date.
        /// </summary>
        private void ValidateDateField(int id)
        {
            try
            {
                DateTime fromDate = DateTime.Parse(FromDatePicker.Text);
                DateTime toDate = DateTime.Parse(ToDatePicker.Text);
                if (fromDate.CompareTo(toDate) > 0)
                {
                    if (id == 1) FromDatePicker.Text = "";
                    else if (id == 2) ToDatePicker.Text = "";
                }
            }
            catch (Exception ) { }



        }

        /// <summary>
        /// On Return, parses the text of the picker given by id, stores that date in the view model
        /// and as the picker's SelectedDate, and marks it entered. A parse failure skips the store
        /// and the SelectedDate update. Then any picker with empty text is marked not entered, and
        /// a date search starts only when both dates are marked entered.
        /// </summary>
        private void DatePickerPreviewKeyDown(object sender, KeyEventArgs e, int id)
        {
            DatePicker datePicker = sender as DatePicker;
            if (datePicker != null)
            {
                DateTime dt;
                if (datePicker.SelectedDate != null)
                {
                    dt = datePicker.SelectedDate.Value;
                }
                else
                {
                    dt = DateTime.Today;
                }

                if (e.Key == Key.Return)
                {
                    try
                    {
                        if (id == 1)
                        {
                            dt = DateTime.Parse(FromDatePicker.Text);
                            mainViewModel.SetFromDate(dt);
                            fromDateEntered = true;
                        }
                        else if (id == 2)
                        {
                            dt = DateTime.Parse(ToDatePicker.Text);
                            mainViewModel.SetToDate(dt);
                            toDateEntered = true;
                        }
                        datePicker.SetValue(DatePicker.SelectedDateProperty, dt);
                    }
                    catch (Exception )
                    {
                    }
                    // Checked after the parse so that emptying a picker and pressing Return
                    // withdraws that date; the other date's flag keeps its earlier value.
                    if (FromDatePicker.Text == "")
                    {
                        fromDateEntered = false;
                    }
                    if (ToDatePicker.Text == "")
                    {
                        toDateEntered = false;
                    }
                    // DateField_Enter checks the order and runs the search; with one date missing,
                    // nothing is searched.
                    if (fromDateEntered && toDateEntered)
                    {
                        DateField_Enter(id);
                    }
                }
            }
        }


        /// <summary>
        /// Runs when a date is picked. SelectedDate.Value throws when no date is selected; the
        /// exception is caught and the view model keeps its from date. In both cases a search
        /// starts only if both pickers show text.
        /// </summary>
        private void DatePicker1SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            try
            {
                DateTime dt = FromDatePicker.SelectedDate.Value.Date;
                mainViewModel.SetFromDate(dt);
            }
            catch (Exception ) { }

            if (FromDatePicker.Text != "" && ToDatePicker.Text != "")
            {
                DateField_Enter(1);
            }
        }

        /// <summary>
        /// Same as DatePicker1SelectedDateChanged for the to date, passing id 2 so an out-of-order
        /// range blanks the to picker.
        /// </summary>
        private void DatePicker2SelectedDateChanged(object sender, RoutedEventArgs e)
        {
            try
            {
            DateTime dt = ToDatePicker.SelectedDate.Value.Date;
            mainViewModel.SetToDate(dt);
            }
            catch (Exception ) { }
            if (FromDatePicker.Text != "" && ToDatePicker.Text != "")
            {
                DateField_Enter(2);
            }
        }

        /// <summary>
        /// False when the amount was rejected, and no search is to run.
        /// </summary>
        private bool InvokeSearch()
        {
            // The amount is checked only when the box is enabled and the view model has an amount
            // filter selected; otherwise the panels switch straight to loading. Surrounding
            // spaces, commas and dollar signs are removed before parsing, so "$1,250.50" becomes
            // "1250.50" and passes. The placeholder "enter amount" fails the parse and is
            // rejected.
            if (AmountTextBox.IsEnabled && mainViewModel.IsAmountFilterSelected())
            {
                string amt = AmountTextBox.Text.Trim();
                amt = amt.Replace(",", "");
                amt = amt.Replace("$", "");
                if (string.IsNullOrEmpty(amt))
                {
                    MessageBox.Show("Please enter a number", "Error");
                    AmountTextBox.Text = "";
                    AmountTextBox.Focus();
                    // An empty amount also resets the view model's value range filter; a
                    // non-number, below, leaves that filter as it is.
                    mainViewModel.SetDefaultValueRangeFilter();
                    return false;
                }

                else
                {
                    double amount;
                    // double.TryParse uses the current culture, so which decimal and group
                    // separators are accepted depends on the machine's settings.
                    if (!string.IsNullOrEmpty(amt) && !(double.TryParse(amt, out amount)))
                    {
                        MessageBox.Show("Please enter a number", "Error");
                        AmountTextBox.Text = "";
                        AmountTextBox.Focus();
                        return false;
                    }
                }

             }


            // Shows the loading panel until SearchCommandExecuted reports results, and brings the
            // results grid into view.
            loadingGifInfoPanel.Visibility = Visibility.Visible;
            displayListBox.Visibility = Visibility.Collapsed;
            presearchInfoPanel.Visibility = Visibility.Collapsed;
            noResultsInfoPanel.Visibility = Visibility.Collapsed;
            noResultsDateRangeInfoPanel.Visibility = Visibility.Collapsed;
            noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;
            HowToShowMoreOptions.Visibility = Visibility.Hidden;
            ListDisplayGrid.BringIntoView();
            return true;
        }

        /// <summary>
        /// Only checks the amount and switches to the loading panel; SearchCommand is not executed
        /// here, unlike in DateField_Enter.
        /// </summary>
        private void SearchButtonClick(object sender, RoutedEventArgs e)
        {
            InvokeSearch();
        }

        /// <summary>
        /// Starts a search over a custom date range. Both dates must be present and in order. Then
        /// the filter becomes CUSTOMFROMTO, the check boxes and tree go back to their defaults, and
        /// SearchCommand runs only if the amount passes InvokeSearch.
        /// </summary>
        private void DateField_Enter(int id)
        {
            ValidateDateField(id); // check if start and end dates are valid (start shoudnt be after end). 
            // A from date after the to date blanked the picker just edited: no range to search.
            if (FromDatePicker.Text == "" || ToDatePicker.Text == "")
            {
                return;
            }

            mainViewModel.SetCurrentDateFilter(AdvancePanelData.DateFilterOptions.CUSTOMFROMTO);

            // The check boxes and tree are reset so that the new date search isn't narrowed by an
            // earlier tree selection.
            mainViewModel.SelectAllCheckBoxes();
            mainViewModel.SetDefaultTree();

            if (InvokeSearch())
            {
                mainViewModel.SearchCommand.Execute(null);
            }
        }

        /// <summary>
        /// Only clears AdvanceSearchClicked; no filter is reset here.
        /// </summary>
        private void ClearAdvanceSearchClick(object sender, RoutedEventArgs e)
        {
            AdvanceSearchClicked = false;
           
        }
        #endregion

        private void searchComboBox_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
        }

        private void SearchTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
        }

        private void SearchTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
       }

        private void AmountTextBox_KeyUp(object sender, KeyEventArgs e)
        {
        }
        private void PrevLink_Clicked(object sender, RoutedEventArgs e)
        {
        
        }
        private void Nextlink_Clicked(object sender, RoutedEventArgs e)
        {
         
        }
        private void CloseLink_Click(object sender, RoutedEventArgs e)
        {
         }


        /// <summary>
        /// Resets every tree node to normal weight so that the selection handler can make just the
        /// selected node bold.
        /// </summary>
        void TreeItemFontNormal()
        {
            AllResultsNode.FontWeight = FontWeights.Normal;
            TransactionNode.FontWeight = FontWeights.Normal;
            CustomersNode.FontWeight = FontWeights.Normal;
            EmployeesNode.FontWeight = FontWeights.Normal;
            VendorNode.FontWeight = FontWeights.Normal;
            AccountsNode.FontWeight = FontWeights.Normal;
            ItemsNode.FontWeight = FontWeights.Normal;
            OtherNode.FontWeight = FontWeights.Normal;
            PayrollItemNode.FontWeight = FontWeights.Normal;
            TreePriceLevelItem.FontWeight = FontWeights.Normal;
            TreeToDoListItem.FontWeight = FontWeights.Normal;
            TreesOtherNamesItem.FontWeight = FontWeights.Normal;
            TreeMenuItem.FontWeight = FontWeights.Normal;
            PaychecksNode.FontWeight = FontWeights.Normal;
            BillsNode.FontWeight = FontWeights.Normal;
            BillCCardsNode.FontWeight = FontWeights.Normal;
            BillCreditsNode.FontWeight = FontWeights.Normal;
            BillPaymentsNode.FontWeight = FontWeights.Normal;
            BuildAssemblyNode.FontWeight = FontWeights.Normal;
            ChecksNode.FontWeight = FontWeights.Normal;
            CCardCreditsNode.FontWeight = FontWeights.Normal;
            CCardRefundsNode.FontWeight = FontWeights.Normal;
            CreditCardChargesNode.FontWeight = FontWeights.Normal;
            CreditMemosNode.FontWeight = FontWeights.Normal;
            DepositsNode.FontWeight = FontWeights.Normal;
            EstimatesNode.FontWeight = FontWeights.Normal;
            InventoryAdjustmentNode.FontWeight = FontWeights.Normal;
            InventoryTransfersNode.FontWeight = FontWeights.Normal;
            InvoicesNode.FontWeight = FontWeights.Normal;
            ItemReceiptsNode.FontWeight = FontWeights.Normal;
            JournalsNode.FontWeight = FontWeights.Normal;
            LiabilityAdjustmentsNode.FontWeight = FontWeights.Normal;
            PaychecksNode.FontWeight = FontWeights.Normal;
            PayrollLiabilityCheckNode.FontWeight = FontWeights.Normal;
            PaymentsNode.FontWeight = FontWeights.Normal;
            PurchaseOrdersNode.FontWeight = FontWeights.Normal;
            SalesOrdersNode.FontWeight = FontWeights.Normal;
            SalesReceiptsNode.FontWeight = FontWeights.Normal;
            StatementChargesNode.FontWeight = FontWeights.Normal;
            TransfersNode.FontWeight = FontWeights.Normal;
            YTDAdjustmentsNode.FontWeight = FontWeights.Normal;
            TreeTimeActItem.FontWeight = FontWeights.Normal;
        }

        /// <summary>
        /// Bolds the selected node and filters the results to the entity types that node stands
        /// for. Without a date range or amount filter, blank search text leaves nothing to filter:
        /// the prompt panel is shown and the results are cleared. Group nodes add all their member
        /// types and leaf nodes add one. As a TreeView selects one item at a time, the selected
        /// node's own block is the one that runs; a node matching none passes an empty list.
        /// </summary>
        private void SearchTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
        {
            
            TreeItemFontNormal();
            TreeView treeView = sender as TreeView;
            // SelectedItem is null while no node is selected, for example after command 1001
            // removed the selected child node; there is nothing to filter on then.
            TreeViewItem selectedNode = treeView.SelectedItem as TreeViewItem;
            if (selectedNode == null)
            {
                return;
            }

            if (selectedNode.IsSelected)
            {
                selectedNode.FontWeight = FontWeights.Bold;
            }
            // A custom date range or an amount filter is enough to filter on, even with no search
            // text.
            if (mainViewModel.advancePanelData.CurrentDateOption != AdvancePanelData.DateFilterOptions.CUSTOMFROMTO
                && mainViewModel.advancePanelData.CurrentAmountOption == AdvancePanelData.AmountFilterOptions.NOAMTFILTER)
            {
                 //there should be search text for filtering to work
                //else treat it like new search- return back to prompts
                if (searchComboBox.Text == null || string.IsNullOrEmpty(searchComboBox.Text.Trim()))
                {
                    loadingGifInfoPanel.Visibility = Visibility.Collapsed;
                    displayListBox.Visibility = Visibility.Collapsed;
                    presearchInfoPanel.Visibility = Visibility.Visible;
                    noResultsInfoPanel.Visibility = Visibility.Collapsed;
                    noResultsDateRangeInfoPanel.Visibility = Visibility.Collapsed;
                    noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;
                    HowToShowMoreOptions.Visibility = Visibility.Hidden;
                    // Clearing SearchItems empties the result list, so an earlier search's hits
                    // aren't left behind the prompt.
                    mainViewModel.SearchItems.Clear();
                    return;
                }
            }

            // All results: every transaction, name, other and item type, with the check boxes
            // ticked again.
            if (AllResultsNode.IsSelected)
            {
                  
                    mSelectedFilters.Add(EntityTypes.BILL);
                    mSelectedFilters.Add(EntityTypes.BILL_CCARD);
                    mSelectedFilters.Add(EntityTypes.BILL_CREDITS);
                    mSelectedFilters.Add(EntityTypes.BILL_PAYMENTS);
                    mSelectedFilters.Add(EntityTypes.BUILD_ASSEMBLY);
                    mSelectedFilters.Add(EntityTypes.CHECK);

                    mSelectedFilters.Add(EntityTypes.CCARD_CREDITS);
                    mSelectedFilters.Add(EntityTypes.CCARD_REFUND);
                    mSelectedFilters.Add(EntityTypes.CREDIT_CARDCHARGE);
                    mSelectedFilters.Add(EntityTypes.CREDIT_MEMO);
                    mSelectedFilters.Add(EntityTypes.DEPOSIT);
                    mSelectedFilters.Add(EntityTypes.ESTIMATE);
                    mSelectedFilters.Add(EntityTypes.INVENTORY_ADJUSTMENT);
                    mSelectedFilters.Add(EntityTypes.INVENTORY_TRANSFER);
                    mSelectedFilters.Add(EntityTypes.INVOICE);
                    mSelectedFilters.Add(EntityTypes.ITEM_RECEIPTS);
                    mSelectedFilters.Add(EntityTypes.JOURNAL_ENTRY);
                    mSelectedFilters.Add(EntityTypes.LIABILITY_ADJUSTMENT);
                    mSelectedFilters.Add(EntityTypes.PAYCHECK);
                    mSelectedFilters.Add(EntityTypes.PAYROLL_LIABILITY_CHECK);
                    mSelectedFilters.Add(EntityTypes.PAYMENT);
                    mSelectedFilters.Add(EntityTypes.PURCHASE_ORDER);
                    mSelectedFilters.Add(EntityTypes.SALES_ORDER);
                    mSelectedFilters.Add(EntityTypes.SALES_RECEIPT);
                    mSelectedFilters.Add(EntityTypes.SALES_TAX_PAYMENTS);
                    mSelectedFilters.Add(EntityTypes.STATEMENT_CHARGE);
                    mSelectedFilters.Add(EntityTypes.TRANSFERS);
                    mSelectedFilters.Add(EntityTypes.YTD_ADJUSTMENT);
                
                
                    mSelectedFilters.Add(EntityTypes.CUSTOMER);
                    mSelectedFilters.Add(EntityTypes.VENDOR);
                    mSelectedFilters.Add(EntityTypes.ACCOUNT);
                    mSelectedFilters.Add(EntityTypes.EMPLOYEE);
                    mSelectedFilters.Add(EntityTypes.LEADS);
                
                mSelectedFilters.Add(EntityTypes.PRICE_LEVEL);
                mSelectedFilters.Add(EntityTypes.SITE);
                mSelectedFilters.Add(EntityTypes.TIME_ACTIVITY);
                mSelectedFilters.Add(EntityTypes.TODO_LIST);
                mSelectedFilters.Add(EntityTypes.OTHER_NAMES);
                mSelectedFilters.Add(EntityTypes.MENU_ITEM);
                
                mSelectedFilters.Add(EntityTypes.PAYROLL_ITEM);
                mSelectedFilters.Add(EntityTypes.ITEM_ASSEMBLIES);
                mSelectedFilters.Add(EntityTypes.ITEM_INVENTORY);
                mSelectedFilters.Add(EntityTypes.ITEM_LIST);
                mSelectedFilters.Add(EntityTypes.ITEM_SALES_TAX);
                mSelectedFilters.Add(EntityTypes.ITEM_GROUP);
                mSelectedFilters.Add(EntityTypes.ITEM_PAYMENT);
                mSelectedFilters.Add(EntityTypes.ITEM_SALES_TAX_GROUP);
                mSelectedFilters.Add(EntityTypes.ITEM_SUBTOTAL);
                mSelectedFilters.Add(EntityTypes.FIXED_ASSET_ITEM);

                mSelectedFilters.Add(EntityTypes.PRICE_LEVEL);
                mSelectedFilters.Add(EntityTypes.SITE);
                mSelectedFilters.Add(EntityTypes.TIME_ACTIVITY);
                mSelectedFilters.Add(EntityTypes.TODO_LIST);
                mSelectedFilters.Add(EntityTypes.OTHER_NAMES);
                mSelectedFilters.Add(EntityTypes.MENU_ITEM);
                mSelectedFilters.Add(EntityTypes.SUPERCHECK);
                mSelectedFilters.Add(EntityTypes.SUSPENSEPAYCHECK);


                mainViewModel.SelectAllCheckBoxes();
            }
            // Transactions group: every transaction type, including the two extra paycheck types,
            // with all check boxes ticked.
            if (TransactionNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.BILL);
                mSelectedFilters.Add(EntityTypes.BILL_CCARD);
                mSelectedFilters.Add(EntityTypes.BILL_CREDITS);
                mSelectedFilters.Add(EntityTypes.BILL_PAYMENTS);
                mSelectedFilters.Add(EntityTypes.BUILD_ASSEMBLY);
                mSelectedFilters.Add(EntityTypes.CHECK);

                mSelectedFilters.Add(EntityTypes.CCARD_CREDITS);
                mSelectedFilters.Add(EntityTypes.CCARD_REFUND);
                mSelectedFilters.Add(EntityTypes.CREDIT_CARDCHARGE);
                mSelectedFilters.Add(EntityTypes.CREDIT_MEMO);
                mSelectedFilters.Add(EntityTypes.DEPOSIT);
                mSelectedFilters.Add(EntityTypes.ESTIMATE);
                mSelectedFilters.Add(EntityTypes.INVENTORY_ADJUSTMENT);
                mSelectedFilters.Add(EntityTypes.INVENTORY_TRANSFER);
                mSelectedFilters.Add(EntityTypes.INVOICE);
                mSelectedFilters.Add(EntityTypes.ITEM_RECEIPTS);
                mSelectedFilters.Add(EntityTypes.JOURNAL_ENTRY);
                mSelectedFilters.Add(EntityTypes.LIABILITY_ADJUSTMENT);
                mSelectedFilters.Add(EntityTypes.PAYCHECK);
                mSelectedFilters.Add(EntityTypes.PAYROLL_LIABILITY_CHECK);
                mSelectedFilters.Add(EntityTypes.PAYMENT);
                mSelectedFilters.Add(EntityTypes.PURCHASE_ORDER);
                mSelectedFilters.Add(EntityTypes.SALES_ORDER);
                mSelectedFilters.Add(EntityTypes.SALES_RECEIPT);
                mSelectedFilters.Add(EntityTypes.SALES_TAX_PAYMENTS);
                mSelectedFilters.Add(EntityTypes.STATEMENT_CHARGE);
                mSelectedFilters.Add(EntityTypes.TRANSFERS);
                mSelectedFilters.Add(EntityTypes.YTD_ADJUSTMENT);
                mSelectedFilters.Add(EntityTypes.SUPERCHECK);
                mSelectedFilters.Add(EntityTypes.SUSPENSEPAYCHECK);


                mainViewModel.SelectAllCheckBoxes();
            }

            if (BillsNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.BILL);
                
            }
            if (BillCCardsNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.BILL_CCARD);
            }
             if (BillCreditsNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.BILL_CREDITS);
            }
           if (BillPaymentsNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.BILL_PAYMENTS);
            }
             if (BuildAssemblyNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.BUILD_ASSEMBLY);
            }
            if (ChecksNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.CHECK);
                
            }

            if (CCardCreditsNode.IsSelected)
            {

                mSelectedFilters.Add(EntityTypes.CCARD_CREDITS);
            }
            if (CCardRefundsNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.CCARD_REFUND);
                
            }
            if (CreditCardChargesNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.CREDIT_CARDCHARGE);
            }

            if (CreditMemosNode.IsSelected)
            {
                
                    mSelectedFilters.Add(EntityTypes.CREDIT_MEMO);
                
            }
           if (DepositsNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.DEPOSIT);
            }
             if (EstimatesNode.IsSelected)
            {
                

                    mSelectedFilters.Add(EntityTypes.ESTIMATE);

            }

             if (InventoryAdjustmentNode.IsSelected)
             {

                 mSelectedFilters.Add(EntityTypes.INVENTORY_ADJUSTMENT);

             }
             if (InventoryTransfersNode.IsSelected)
             {
                 mSelectedFilters.Add(EntityTypes.INVENTORY_TRANSFER);
             }
            if (InvoicesNode.IsSelected)
            {
              
                    mSelectedFilters.Add(EntityTypes.INVOICE);

            }

            if (ItemReceiptsNode.IsSelected)
            {
                
                    mSelectedFilters.Add(EntityTypes.ITEM_RECEIPTS);
                
            }
           if (JournalsNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.JOURNAL_ENTRY);
            }
             if (LiabilityAdjustmentsNode.IsSelected)
             {
                     mSelectedFilters.Add(EntityTypes.LIABILITY_ADJUSTMENT);
             }
           // One paycheck node covers three entity types.
           if (PaychecksNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.PAYCHECK);
                mSelectedFilters.Add(EntityTypes.SUPERCHECK);
                mSelectedFilters.Add(EntityTypes.SUSPENSEPAYCHECK);

            }

             if (PayrollLiabilityCheckNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.PAYROLL_LIABILITY_CHECK);
            }
            if (PaymentsNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.PAYMENT);
            }
             if (PurchaseOrdersNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.PURCHASE_ORDER);
             }

             if (SalesOrdersNode.IsSelected)
            {
                        mSelectedFilters.Add(EntityTypes.SALES_ORDER);
                    
            }

              if (SalesReceiptsNode.IsSelected)
            {
                mSelectedFilters.Add(EntityTypes.SALES_RECEIPT);
            }

              if (StatementChargesNode.IsSelected)
              {
                  mSelectedFilters.Add(EntityTypes.STATEMENT_CHARGE);
              }

               if (TransfersNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.TRANSFERS);
            }
              if (YTDAdjustmentsNode.IsSelected)
              {
                  mSelectedFilters.Add(EntityTypes.YTD_ADJUSTMENT);
              }

              if (CustomersNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.CUSTOMER);
            }
             if (VendorNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.VENDOR);
            }
              if (AccountsNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.ACCOUNT);
            }

              // Items group: payroll items and every item type.
              if (ItemsNode.IsSelected)
            {
                    mSelectedFilters.Add(EntityTypes.PAYROLL_ITEM);
                    mSelectedFilters.Add(EntityTypes.ITEM_ASSEMBLIES);
                    mSelectedFilters.Add(EntityTypes.ITEM_INVENTORY);
                    mSelectedFilters.Add(EntityTypes.ITEM_SALES_TAX);
                    mSelectedFilters.Add(EntityTypes.ITEM_LIST);
                    mSelectedFilters.Add(EntityTypes.ITEM_GROUP);
                    mSelectedFilters.Add(EntityTypes.ITEM_PAYMENT);
                    mSelectedFilters.Add(EntityTypes.ITEM_SALES_TAX_GROUP);
                    mSelectedFilters.Add(EntityTypes.ITEM_SUBTOTAL);
                    mSelectedFilters.Add(EntityTypes.FIXED_ASSET_ITEM);
            }
              if (EmployeesNode.IsSelected) 
              {
                  mSelectedFilters.Add(EntityTypes.EMPLOYEE);
              
              }

              // Other group: price levels, sites, time activity, to-do entries, other names and
              // menu items.
              if (OtherNode.IsSelected) 
              {
                  mSelectedFilters.Add(EntityTypes.PRICE_LEVEL);
                          mSelectedFilters.Add(EntityTypes.SITE);
                          mSelectedFilters.Add(EntityTypes.TIME_ACTIVITY);
                          mSelectedFilters.Add(EntityTypes.TODO_LIST);
                          mSelectedFilters.Add(EntityTypes.OTHER_NAMES);
                          mSelectedFilters.Add(EntityTypes.MENU_ITEM);
              
              }
             
                            if (PayrollItemNode.IsSelected)
                            {
                                mSelectedFilters.Add(EntityTypes.PAYROLL_ITEM);
                            }
                            if (TreePriceLevelItem.IsSelected)
                            {
                                    mSelectedFilters.Add(EntityTypes.PRICE_LEVEL);
                            }
                          

                            if (TreeTimeActItem.IsSelected)
                            {
                                    mSelectedFilters.Add(EntityTypes.TIME_ACTIVITY);
                            }


                                if (TreeToDoListItem.IsSelected)
                                {
                                        mSelectedFilters.Add(EntityTypes.TODO_LIST);
                                }

                                if (TreesOtherNamesItem.IsSelected)
                                {
                                    mSelectedFilters.Add(EntityTypes.OTHER_NAMES);
                                    
                                }
                                if (TreeMenuItem.IsSelected)
                                {
                                        mSelectedFilters.Add(EntityTypes.MENU_ITEM);
                                }

                                // The view model filters the current results to these types. The
                                // list is then cleared so the next selection starts empty, since
                                // this field is reused between calls.
                                mainViewModel.ResultFilterItems(mSelectedFilters);

                                mSelectedFilters.Clear();
        }

        //Called when user clicked GO button on AmountTextBox
        private void AmtGoBtn_Click(object sender, RoutedEventArgs e)
        {
            // An amount search runs over all time: the date pickers are emptied and the date
            // filter reset before the check boxes and tree go back to their defaults and
            // SearchButtonClick checks the amount.
            FromDatePicker.Text = "";
            ToDatePicker.Text = "";
            mainViewModel.SetCurrentDateFilter(AdvancePanelData.DateFilterOptions.ALLTIME);
            mainViewModel.SelectAllCheckBoxes();
            mainViewModel.SetDefaultTree();
            SearchButtonClick(sender, e);

        }

        //Called when user clicked presearch search button
        private void PreSearchButtonClick(object sender, RoutedEventArgs e)
        {
            //reset the things to default
            FromDatePicker.Text = "";
            ToDatePicker.Text = "";
            mainViewModel.SetCurrentDateFilter(AdvancePanelData.DateFilterOptions.ALLTIME);
            // Unlike the amount Go button, this also sets the amount filter to NOAMTFILTER.
            mainViewModel.SetAmountFilter(AdvancePanelData.AmountFilterOptions.NOAMTFILTER);
            mainViewModel.SelectAllCheckBoxes();
            mainViewModel.SetDefaultTree();
            //call for search.. if nothing is there then just put blank
            if (searchComboBox.Text == null || string.IsNullOrEmpty(searchComboBox.Text.Trim()))
            {
                // Blank search text goes back to the prompt with no results and puts focus back in
                // the search box.
                loadingGifInfoPanel.Visibility = Visibility.Collapsed;
                displayListBox.Visibility = Visibility.Collapsed;
                presearchInfoPanel.Visibility = Visibility.Visible;
                noResultsInfoPanel.Visibility = Visibility.Collapsed;
                noResultsDateRangeInfoPanel.Visibility = Visibility.Collapsed;
                noFilterResultsInfoPanel.Visibility = Visibility.Collapsed;
                HowToShowMoreOptions.Visibility = Visibility.Hidden;
                mainViewModel.SearchItems.Clear();
                searchComboBox.Focus();
                return;
            }
            SearchButtonClick(sender, e);

        }

        /// <summary>
        /// Clears the placeholder only while it is still there, so a typed amount survives focus
        /// changes, and shows the box at full opacity with Go enabled.
        /// </summary>
        private void AmountTextBox_GotFocus(object sender, RoutedEventArgs e)
        {
            if (AmountTextBox.Text.Equals("enter amount"))
            {
                AmountTextBox.Text = string.Empty;
            }
            AmountTextBox.Opacity = 1;
            AmtGoBtn.IsEnabled = true;
        }

        /// <summary>
        /// An empty box gets the dimmed placeholder back and Go is disabled, and focus moves to the
        /// from date picker. Text that is only spaces isn't empty here and stays.
        /// </summary>
        private void AmountTextBox_LostFocus(object sender, RoutedEventArgs e)
        {
            if (string.IsNullOrEmpty(AmountTextBox.Text))
            {
                AmountTextBox.Text = "enter amount";
                AmountTextBox.Opacity = 0.60;
                AmtGoBtn.IsEnabled = false;
                FromDatePicker.Focus();
            }
        }
        /// <summary>
        /// Starts paging a new result set: takes the result count and copies at most the first
        /// twenty results into a new list. Show-more is visible only while results remain: with 45
        /// results the loop copies 20 and i is 20, not 45, so it shows; with 20 or fewer, i equals
        /// the count and it hides; with none, it hides at once.
        /// </summary>
        public void ShowMoreSearchData()
        {
            SearchItemResultCount = mainViewModel.SearchItems.Count;
            nShowCount = 0;

            filteredSearchItemList = new List<SearchItem>();

            int i;
            for (i = 0; i < 20; i++)
            {
                // Stops early when there are fewer than twenty results, leaving i equal to the
                // count.
                if (SearchItemResultCount == i)
                {
                    break;
                }
                else
                    filteredSearchItemList.Add(mainViewModel.SearchItems[i]);
            }
            
            mainViewModel.CreateFilteredSearchItemsGroup(filteredSearchItemList);
            if (i == SearchItemResultCount)
            {
                HowToShowMoreOptions.Visibility = Visibility.Hidden;

            }
            else
            {
                HowToShowMoreOptions.Visibility = Visibility.Visible;
            }

        }

        /// <summary>
        /// Adds the next page of up to twenty. With 45 results, the first click sets nShowCount to
        /// 20, copies items 20 to 39, and keeps show-more visible since 40 is not 45. The second
        /// click sets it to 40, copies items 40 to 44 and stops at i = 5; 40 + 5 equals 45, so
        /// show-more hides. With exactly 40, the first click copies all twenty and 20 + 20 = 40
        /// hides it.
        /// </summary>
        private void ShowMoreResults_Click(object sender, RoutedEventArgs e)
        {
            // The hidden show-more panel marks the end of the results, so a click then adds
            // nothing and nShowCount stays as it is.
            if (HowToShowMoreOptions.Visibility == Visibility.Hidden)
            {
                return;
            }
            nShowCount += 20;
            int i;
            for (i = 0; i < 20; i++)
            {
                if (SearchItemResultCount == (nShowCount + i))
                {
                    break;
                }
                else
                    filteredSearchItemList.Add(mainViewModel.SearchItems[nShowCount + i]);
            }

            // The whole growing list is passed again, not just the new page.
            mainViewModel.CreateFilteredSearchItemsGroup(filteredSearchItemList);

            if (SearchItemResultCount == (nShowCount + i))
            {
                HowToShowMoreOptions.Visibility = Visibility.Hidden;

            }
            else
            {
                HowToShowMoreOptions.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Clicking the transactions node toggles it open or shut.
        /// </summary>
        private void TransactionNode_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (TransactionNode.IsExpanded)
            {
                TransactionNode.IsExpanded = false;
            }
            else
            {
                TransactionNode.IsExpanded = true;
            }
        }

        /// <summary>
        /// Same toggle for the items group.
        /// </summary>
        private void ItemsNode_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (ItemsNode.IsExpanded)
            {
                ItemsNode.IsExpanded = false;
            }
            else
            {
                ItemsNode.IsExpanded = true;
            }
        }
        /// <summary>
        /// Same toggle for the other group.
        /// </summary>
        private void OtherNode_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (OtherNode.IsExpanded)
            {
                OtherNode.IsExpanded = false;
            }
            else
            {
                OtherNode.IsExpanded = true;
            }
        }

        /// <summary>
        /// Toggles the other group and also selects the node that raised the event; sender must be
        /// a TreeViewItem.
        /// </summary>
        private void ToggleOtherNode_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (OtherNode.IsExpanded)
            {
                OtherNode.IsExpanded = false;
            }
            else
            {
                OtherNode.IsExpanded = true;
            }
            //also need to highlight the req node
            (sender as TreeViewItem).IsSelected = true;
        }

        /// <summary>
        /// Toggles the transactions group and selects the clicked node, as ToggleOtherNode_MouseUp
        /// does for the other group.
        /// </summary>
        private void ToggleTxnNode_MouseUp(object sender, MouseButtonEventArgs e)
        {
           
            if (TransactionNode.IsExpanded)
            {
                TransactionNode.IsExpanded = false;
            }
            else
            {
                TransactionNode.IsExpanded = true;
            }
            //also need to highlight the req node
            (sender as TreeViewItem).IsSelected = true;
        }
        /// <summary>
        /// Toggles the items group and selects the clicked node, as the other two toggles do.
        /// </summary>
        private void ToggleItemNode_MouseUp(object sender, MouseButtonEventArgs e)
        {
            if (ItemsNode.IsExpanded)
            {
                ItemsNode.IsExpanded = false;
            }
            else
            {
                ItemsNode.IsExpanded = true;
            }
            (sender as TreeViewItem).IsSelected = true;
        }
    }
}
