using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using static RENRELIO.Business.Enums;

namespace RENRELIO
{
    /// <summary>
    /// Node of the configuration tree. The tree view shows Name and the Children below it, and
    /// follows IsExpanded; those raise PropertyChanged, also when Children is replaced.
    /// </summary>
    public class TreeItems : ObservableObject
    {
        private string _name;
        private bool _isExpanded;
        private ObservableCollection<TreeItems> _children = new ObservableCollection<TreeItems>();

        /// <summary>
        /// Creates a node without a name and with no children.
        /// </summary>
        public TreeItems()
        {
        }

        /// <summary>
        /// Creates a node with the given name and no children.
        /// </summary>
        public TreeItems(string name)
        {
            _name = name;
        }

        /// <summary>
        /// Child nodes shown below this node.
        /// </summary>
        public ObservableCollection<TreeItems> Children
        {
            get { return _children; }
            set { _children = value; RaisePropertyChanged("Children"); }
        }

        /// <summary>
        /// Text shown for the node.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set { _name = value; RaisePropertyChanged("Name"); }
        }

        /// <summary>
        /// Whether the tree view shows the node's children.
        /// </summary>
        public bool IsExpanded
        {
            get { return _isExpanded; }
            set { _isExpanded = value; RaisePropertyChanged("IsExpanded"); }
        }

        /// <summary>
        /// Configuration id of the function the node stands for.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// Index of the top-level tree node (tab) the node belongs to.
        /// </summary>
        public int TabId { get; set; }

        /// <summary>
        /// Tab the node belongs to.
        /// </summary>
        public TabTypes TabType { get; set; }

        /// <summary>
        /// Kind of value the node holds (e.g. a lightbar pattern).
        /// </summary>
        public TreeValueType TreeValueType { get; set; }

        /// <summary>
        /// Button state (ON, OFF, ...) the function is assigned to.
        /// </summary>
        public string ButtonState { get; set; }

        /// <summary>
        /// Step name the function is assigned to.
        /// </summary>
        public string Step { get; set; }
    }
}
