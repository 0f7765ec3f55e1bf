/*
 * View-model row for the job grid, filled in by JobCatalogService.BuildRow. Only Selected raises
 * PropertyChanged, so a bound grid sees check-box changes; every other property is set once when
 * the row is built and is never announced again.
 */
using System.ComponentModel;
using JalvaTec.eForms.DanfeRtcUpdater.Core;

namespace JalvaTec.eForms.DanfeRtcUpdater.Models
{
    public sealed class JobGridRow : INotifyPropertyChanged
    {
        private bool _selected;

        public event PropertyChangedEventHandler PropertyChanged;

        public bool Selected
        {
            get { return _selected; }
            set
            {
                // Returning early on an unchanged value keeps a binding that writes back the same
                // state from raising a change event.
                if (_selected == value) return;
                _selected = value;
                OnPropertyChanged("Selected");
            }
        }

        public long Id { get; set; }
        public string JobName { get; set; }
        public int Kind { get; set; }
        public string JobType { get; set; }
        public string PrintType { get; set; }
        public string FormLayout { get; set; }
        public string PlannedAction { get; set; }
        public int? ItemsPg1 { get; set; }
        public int? ItemsPg2 { get; set; }
        public string PathPg1 { get; set; }
        public string PathPg2 { get; set; }
        public string CurrentFormPath { get; set; }
        public bool HasDynamicField { get; set; }
        public bool CanExecute { get; set; }
        public FormLayoutKind LayoutKind { get; set; }

        private void OnPropertyChanged(string name)
        {
            // Copying the handler to a local means the last subscriber can detach between the null
            // check and the call without causing a null invocation.
            var h = PropertyChanged;
            if (h != null)
                h(this, new PropertyChangedEventArgs(name));
        }
    }
}
