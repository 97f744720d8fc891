/*
 * Holds the state behind a tree view: a header string and an observable collection of top-level
 * items, each of whose setters raises a change notification so bound controls refresh. The add
 * methods insert a child under a top-level item picked by index, or under a second-level item
 * picked by name. AddTreeChild also replaces any child whose Id matches the given enum value.
 * ApplicationVersion builds a display string from the deployment version.
 */
using GalaSoft.MvvmLight;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Linq;
using System;
using static RENRELIO.Business.Enums;
using System.Deployment.Application;

namespace RENRELIO
{
    public class ConfigTreeViewModel : ViewModelBase
    {
        // This View Model is responsible for handling top left tree view 
        public ConfigTreeViewModel()
        {
        }

        // Default Tree header
        private string _treeHeader = "Button Configuration"; 
        public string TreeHeader { 
            get { return _treeHeader; }
            set 
            {
                _treeHeader = value; 
                RaisePropertyChanged("TreeHeader"); 
            } 
        }

        private ObservableCollection<TreeItems> _treeItemsList;

        // Tree view items source is bound by this collection.
        public ObservableCollection<TreeItems> TreeItemsList
        {
            get { return _treeItemsList; }
            set 
            { 
                _treeItemsList = value;
                RaisePropertyChanged("TreeItemsList");
            }
        }

        public string ApplicationVersion
        {
            get
            {
                try
                {
                    return "V " + ApplicationDeployment.CurrentDeployment.CurrentVersion.ToString();
                }
                catch (InvalidDeploymentException)
                {
                    return "V 1.0.0.0";
                }
            }
        }

        /// <summary>
        /// Add a child to a tree item, replacing an existing child with the same id
        /// </summary>
        /// <param name="treeIndex"></param>
        /// <param name="itemType"></param>
        /// <param name="treeItem"></param>
        public void AddTreeChild(int treeIndex, TreeItem itemType, TreeItems treeItem)
        {
            // Invoke runs the change synchronously on the UI thread, since a WPF-bound
            // ObservableCollection must be modified on the thread that owns it. treeIndex is not
            // checked here, so TreeItemsList must already be set and hold that index.
            Application.Current.Dispatcher.Invoke(new Action(delegate()
            {
                if (TreeItemsList[treeIndex].Children.Any(x => x.Id == (int)itemType))
                {
                    // Only the first child whose Id equals the enum's integer value is removed;
                    // the new item is then appended, whatever its own Id is.
                    TreeItems _foundItem = TreeItemsList[treeIndex].Children.Where(x => x.Id == (int)itemType).FirstOrDefault();
                    if(_foundItem != null)
                        TreeItemsList[treeIndex].Children.Remove(_foundItem);

                    ExtentionMethods.Add(TreeItemsList[treeIndex].Children, treeItem);
                }
                else
                {
                    ExtentionMethods.Add(TreeItemsList[treeIndex].Children, treeItem);
                }
            }));
        }

        public void AddChildAtLevel_1(int treeIndex, TreeItems treeItem)
        {
            // Out-of-range indexes are ignored without any error: with two top-level items,
            // treeIndex 2 adds nothing.
            if (TreeItemsList != null  && TreeItemsList.Count() > treeIndex)
            {
                ExtentionMethods.Add(TreeItemsList[treeIndex].Children, treeItem);
            }
        }

        public void AddChildAtLevel_2(int treeIndex, string parentChildName, TreeItems treeItem)
        {
            if (TreeItemsList != null && TreeItemsList.Count() > treeIndex)
            {
                // Level 1 List of children
                var _childItemList = TreeItemsList[treeIndex].Children;

                if (_childItemList == null) return;

                // The name comparison is exact and case-sensitive, and only the first matching
                // level-1 child receives the new item.
                TreeItems _foundChild = _childItemList.Where(x => x.Name == parentChildName).FirstOrDefault();

                if (_foundChild == null) return;

                ExtentionMethods.Add(_foundChild.Children, treeItem);
            }
        }
    }
}
