/*
 * Wraps another ITableInfoCollector and defers every write to it: each setter or method records a
 * closure over its argument, and Commit replays them against the wrapped collector in the order
 * they were made. Until Commit runs, the wrapped collector sees nothing, so a parse that throws
 * part way leaves it untouched as long as Commit is not called.
 */
using System;
using System.Collections.Generic;

using Talrotro.Util;
using Talrotro.Util.Api.DataTypes;
using Talrotro.Util.Report;
using talrotro.dataservices.tsapi;

namespace Talrotro.OfficeTools.TSAPIWizard.Rehydrator
{
    public class TableInfoCollectorDelayed : ITableInfoCollector
    {
        private readonly ITableInfoCollector underlying;

        /// <summary>
        /// Each entry captures the argument given at that call.
        /// </summary>
        private readonly List<Action> delayedActions = new List<Action>();

        public TableInfoCollectorDelayed(ITableInfoCollector underlying)
        {
            this.underlying = underlying;
        }

        /// <summary>
        /// Runs the queued writes first to last and then empties the queue, so a second Commit with
        /// no new calls does nothing. If one write throws, the later ones are not run and Clear is
        /// not reached, so all writes stay queued.
        /// </summary>
        public void Commit()
        {
            foreach (var action in delayedActions)
            {
                action();
            }
            delayedActions.Clear();
        }

        /// <summary>
        /// Every member here follows this pattern: queue the write, apply nothing yet.
        /// </summary>
        public ExcelAddress StartAddress { set { delayedActions.Add(() => { underlying.StartAddress = value; }); } }

        public string SelectedFirm { set { delayedActions.Add(() => { underlying.SelectedFirm = value; }); } }

        public string SelectedTsType { set { delayedActions.Add(() => { underlying.SelectedTsType = value; }); } }

        public string SelectedBookType { set { delayedActions.Add(() => { underlying.SelectedBookType = value; }); } }

        /// <summary>
        /// Repeated calls queue repeated adds, so books reach the wrapped collector in call order.
        /// </summary>
        public void AddBook(string book) { delayedActions.Add(() => { underlying.AddBook(book); }); }

        public void AddField(IField field) { delayedActions.Add(() => { underlying.AddField(field); }); }

        public ReportValueType ShowPositionBy { set { delayedActions.Add(() => { underlying.ShowPositionBy = value; }); } }

        public bool DisplayInThousands { set { delayedActions.Add(() => { underlying.DisplayInThousands = value; }); } }

        public bool SecondRisk { set { delayedActions.Add(() => { underlying.SecondRisk = value; }); } }

        public bool IncludeCashPosition { set { delayedActions.Add(() => { underlying.IncludeCashPosition = value; }); } }

        public SecurityFilter SecurityFilterValue { set { delayedActions.Add(() => { underlying.SecurityFilterValue = value; }); } }

        public SecurityNameFormat SecurityNameFormatValue { set { delayedActions.Add(() => { underlying.SecurityNameFormatValue = value; }); } }

        public Currency Currency { set { delayedActions.Add(() => { underlying.Currency = value; }); } }

        public string FirstBookAddress { set { delayedActions.Add(() => { underlying.FirstBookAddress = value; }); } }

        public bool NewWorksheet { set { delayedActions.Add(() => { underlying.NewWorksheet = value; }); } }

        public ExcelAddress ExistingAddress { set { delayedActions.Add(() => { underlying.ExistingAddress = value; }); } }

        public void SetNavigationNext(string value) { delayedActions.Add(() => { underlying.SetNavigationNext(value); }); }

        public void SetOriginCell(ExcelAddress address) { delayedActions.Add(() => { underlying.SetOriginCell(address); }); }

        public void SetCurrentRegion(ExcelAddress currentRegion) { delayedActions.Add(() => { underlying.SetCurrentRegion(currentRegion); }); }
    }
}
