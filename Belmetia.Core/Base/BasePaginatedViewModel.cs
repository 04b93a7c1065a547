using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace Belmetia.Core.Base
{
    /// <summary>
    /// Base of the view models that show their rows page by page, in the order of the rows' ID.
    /// </summary>
    public abstract class BasePaginatedViewModel : BaseViewModel
    {
        public const int PageSize = 20;

        private int currentPage = 1;

        private ConcurrentBag<BasePaginatedModel> rowList;

        protected BasePaginatedViewModel(BaseModel model, BaseViewModel owner, ConcurrentBag<BasePaginatedModel> rowList)
            : base(model, owner)
        {
            RowList = rowList;
        }

        /// <summary>
        /// Every row of the list; a new list tells the view of its pages.
        /// </summary>
        public ConcurrentBag<BasePaginatedModel> RowList
        {
            get { return rowList; }
            set
            {
                rowList = value;
                Refresh();
            }
        }

        public int PageCount
        {
            get { return Math.Max(1, (RowList.Count + PageSize - 1) / PageSize); }
        }

        /// <summary>
        /// The page shown, from 1; it stays within the pages when the list shrinks.
        /// </summary>
        public int CurrentPage
        {
            get { return Math.Min(currentPage, PageCount); }
        }

        /// <summary>
        /// The rows of the current page.
        /// </summary>
        public List<BasePaginatedModel> ViewList
        {
            get { return RowList.OrderBy(row => row.ID).Skip((CurrentPage - 1) * PageSize).Take(PageSize).ToList(); }
        }

        public void FirstPage()
        {
            GoToPage(1);
        }

        public void PreviousPage()
        {
            GoToPage(CurrentPage - 1);
        }

        public void NextPage()
        {
            GoToPage(CurrentPage + 1);
        }

        public void LastPage()
        {
            GoToPage(PageCount);
        }

        /// <summary>
        /// Tells the view that the rows or the pages changed.
        /// </summary>
        public void Refresh()
        {
            OnPropertyChanged("ViewList");
            OnPropertyChanged("CurrentPage");
            OnPropertyChanged("PageCount");
        }

        private void GoToPage(int page)
        {
            currentPage = Math.Max(1, Math.Min(page, PageCount));
            Refresh();
        }
    }
}
