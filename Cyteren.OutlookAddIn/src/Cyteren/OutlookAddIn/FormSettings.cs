/*
 * Loads a Settings object into the controls of a tabbed dialog and writes the edited values back
 * when OK is clicked. The constructor copies the scalar settings into the controls and records the
 * configured folder and address-list keys. Load then fills the phone-field lists directly and the
 * folder tree and address lists later on the UI thread. The folder tree is loaded lazily, one
 * level at a time, through a placeholder child node that BeforeExpand replaces. On OK,
 * buttonOk_Click compares the old and new folders, address lists, search fields and sync interval,
 * stores the settings, and rebuilds the phone number cache only if one of these comparisons asks
 * for it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Threading.Tasks;

namespace Cyteren.OutlookAddIn {
    public partial class FormSettings : Form {
        private readonly PhoneNumberCache m_phoneNumberCache;
        private readonly Settings m_settings;

        /// <summary>
        /// Keys are StoreId and EntryId joined into one string; AddFolders builds the same key from
        /// a MAPIFolder to decide whether a node starts checked.
        /// </summary>
        private readonly HashSet<string> m_configuredFolders = new HashSet<string>();
        private readonly HashSet<string> m_configuredAddressLists = new HashSet<string>();

        /// <summary>
        /// Set by the clear-cache button; buttonOk_Click reads it to decide whether the cache must
        /// be rebuilt.
        /// </summary>
        private bool m_contactCacheHasBeenReset = false;
        private static readonly NLog.Logger m_logger = NLog.LogManager.GetCurrentClassLogger();

        /// <summary>
        /// Maps the text shown in the two field list boxes, including any numeric suffix added for
        /// duplicates, back to the internal field name stored in SearchFields.
        /// </summary>
        private readonly Dictionary<string, string> m_localizedSearchFieldNames2FieldNames = new Dictionary<string, string>();

        /// <summary>
        /// The clamped call-log count and the corrected sync interval are written back into the
        /// passed Settings here, so they change even if the dialog is later cancelled.
        /// </summary>
        public FormSettings(Settings settings, PhoneNumberCache phoneNumberCache) {
            m_settings = settings;
            m_phoneNumberCache = phoneNumberCache;
            InitializeComponent();

            treeViewFolders.CheckBoxes = true;
            // Mono draws owner drawn nodes without check boxes and expand buttons, and it has no call to hide a check box
            if(Environment.OSVersion.Platform == PlatformID.Win32NT) {
                // Custom drawing is enabled only on Windows NT platforms, where the DrawNode
                // handler can act on top-level nodes.
                treeViewFolders.DrawMode = TreeViewDrawMode.OwnerDrawAll;
                treeViewFolders.DrawNode += treeViewFolders_DrawNode;
            }

            //the maximum value can not be higher than 75 because of dynamic parameters in the dataaccess class => performance reasons
            m_settings.MaxCallLogEntries = Math.Min(m_settings.MaxCallLogEntries, Settings.MaxCountAllowedCallLogEntries);

            textBoxCountOfCallerListEntries.Text = m_settings.MaxCallLogEntries.ToString();
            checkBoxShowGroupCalls.Checked = m_settings.ShowGroupCallsInProtocol;

            checkBoxParseEMailsInPreview.Checked = m_settings.ParseEMailsForPhoneNumbersInPreview;
            checkBoxParseContactsInPreview.Checked = m_settings.ParseContactsForPhoneNumbersInPreview;
            checkBoxParseEMailsInInspector.Checked = m_settings.ParseEMailsForPhoneNumbersInInspector;
            checkBoxParseContactsInInspector.Checked = m_settings.ParseContactsForPhoneNumbersInInspector;

            // The valid range 0..3 matches the four items of comboBoxSyncTime; any other stored
            // value, for example 5 or -1, becomes 1 before it is used as SelectedIndex.
            if(m_settings.SyncInterval < 0 || m_settings.SyncInterval > 3) {
                m_settings.SyncInterval = 1;
            }
            comboBoxSyncTime.SelectedIndex = m_settings.SyncInterval;

            foreach(OutlookFolder folder in m_settings.SearchFolders) {
                m_configuredFolders.Add(folder.StoreId + folder.EntryId);
            }

            foreach(OutlookAddressList list in m_settings.SearchAddressLists) {
                m_configuredAddressLists.Add(list.Id);
            }
        }

        /// <summary>
        /// Calls HideCheckBox on top-level nodes and then lets the tree draw every node the default
        /// way.
        /// </summary>
        private void treeViewFolders_DrawNode(object sender, DrawTreeNodeEventArgs e) {
            if(e.Node.Level == 0) {
                e.Node.HideCheckBox();
            }
            e.DrawDefault = true;
        }

        /// <summary>
        /// Returns without filling anything when there is no Outlook application or MAPI namespace;
        /// the folder tree and address lists are only queued here and filled after Load returns.
        /// </summary>
        private void FormSettings_Load(object sender, EventArgs e) {
            if(AddInModule.CurrentInstance.OutlookApp == null)
                return;
            try {
                var mapiNameSpace = AddInModule.CurrentInstance.OutlookApp.GetNamespace("MAPI");

                if(mapiNameSpace == null)
                    return;
                AddFoldersAsync(mapiNameSpace.Folders, treeViewFolders.Nodes);

                foreach(string fieldName in ContactController.GetAllPhoneNumberFields()) {
                    string localizedFieldName = ContactController.TranslatePhoneNumberField(fieldName);

                    // Translations can collide, so a suffix is added until the name is unused; if
                    // two fields both translate to "Mobile", they appear as "Mobile" and
                    // "Mobile_1", and a third becomes "Mobile_2".
                    var i = 0;
                    while(m_localizedSearchFieldNames2FieldNames.ContainsKey(localizedFieldName)) {
                        localizedFieldName = $"{ContactController.TranslatePhoneNumberField(fieldName)}_{++i}";
                    }
                    m_localizedSearchFieldNames2FieldNames[localizedFieldName] = fieldName;

                    // A field appears in the chosen list when SearchFields holds its internal
                    // name, otherwise in the available list.
                    if(m_settings.SearchFields.Contains(fieldName)) {
                        listBoxChosenFields.Items.Add(localizedFieldName);
                    } else {
                        listBoxAvailableFields.Items.Add(localizedFieldName);
                    }
                }

                var availableAddressLists = AddInModule.CurrentInstance.OutlookApp.Session.AddressLists;
                AddAddressListsAsync(availableAddressLists);
            } catch(Exception exception) {
                // Any failure is only logged, and the dialog stays open with whatever had been
                // filled in up to that point.
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// The task only posts AddAddressLists back to the form's thread with BeginInvoke, so the
        /// address lists themselves are read and added on the UI thread.
        /// </summary>
        private void AddAddressListsAsync(Microsoft.Office.Interop.Outlook.AddressLists availableAddressLists) {
            try {
                Task.Factory.StartNew(() => {
                    try {
                        // BeginInvoke: Mono's InvokeRequired can still be false right after Load, and Invoke would then run here
                        BeginInvoke((Action)(() => {
                            AddAddressLists(availableAddressLists);
                        }));
                    } catch(Exception exception) {
                        m_logger.ErrorException("AddAddressListsAsync", exception);
                    }
                });
            } catch(Exception exception) {
                m_logger.ErrorException("", exception);
            }
        }

        private void AddAddressLists(Microsoft.Office.Interop.Outlook.AddressLists availableAddressLists) {
            try {
                foreach(Microsoft.Office.Interop.Outlook.AddressList availableAddressList in availableAddressLists) {
                    // This name is matched exactly and case-sensitively, and a list with that name
                    // is never offered.
                    if(availableAddressList.Name.Equals("Offline Global Address List")) {
                        continue;
                    }

                    // Only the four listed address-list types are offered; every other type is
                    // skipped.
                    switch(availableAddressList.AddressListType) {
                        case Microsoft.Office.Interop.Outlook.OlAddressListType.olExchangeGlobalAddressList:
                        case Microsoft.Office.Interop.Outlook.OlAddressListType.olOutlookAddressList:
                        case Microsoft.Office.Interop.Outlook.OlAddressListType.olOutlookLdapAddressList:
                        case Microsoft.Office.Interop.Outlook.OlAddressListType.olCustomAddressList:
                            break;
                        default:
                            continue;
                    }
                    OutlookAddressList l = new OutlookAddressList {
                        Name = availableAddressList.Name,
                        Id = availableAddressList.ID
                    };

                    // An entry starts checked when its ID was in SearchAddressLists when the
                    // dialog was constructed.
                    checkedListBoxAddressLists.Items.Add(l, m_configuredAddressLists.Contains(availableAddressList.ID));
                }
            } catch(Exception exception) {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Same pattern as AddAddressListsAsync: the tree nodes are created on the UI thread once
        /// the posted delegate runs.
        /// </summary>
        private void AddFoldersAsync(Microsoft.Office.Interop.Outlook.Folders folders, TreeNodeCollection nodes) {
            try {
                Task.Factory.StartNew(() => {
                    try {
                        // BeginInvoke: Mono's InvokeRequired can still be false right after Load, and Invoke would then run here
                        BeginInvoke((Action)(() => {
                            AddFolders(folders, nodes);
                        }));
                    } catch(Exception exception) {
                        m_logger.ErrorException("AddFoldersAsync", exception);
                    }
                });
            } catch(Exception exception) {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Adds one level of folders under nodes; for an expanded node, its single placeholder
        /// child (Tag null) is removed after the real children are added, while the root call finds
        /// no nodes and removes nothing.
        /// </summary>
        private void AddFolders(Microsoft.Office.Interop.Outlook.Folders folders, TreeNodeCollection nodes) {
            if(nodes == null)
                return;
            try {
                TreeNode removeableNode = null;
                // Only a first node with a null Tag counts as the placeholder, because every real
                // folder node gets its MAPIFolder as Tag.
                if(nodes.Count > 0 && nodes[0].Tag == null) {
                    removeableNode = nodes[0];
                }
                // http://support.microsoft.com/kb/311249/de#4.%20After%20you%20add%20the%20code,%20compile%20the%20project%20and%20restart%20Visual%20Basic%20for%20Applications.

                if(folders != null) {
                    foreach(Microsoft.Office.Interop.Outlook.MAPIFolder folder in folders) {
                        // Only folders whose default item type is contact can be checked as search
                        // folders.
                        bool hasContactItem = folder.DefaultItemType == Microsoft.Office.Interop.Outlook.OlItemType.olContactItem;
                        bool hasSubFolder = false;

                        // don't use folder.Folder.Count, we get performance issue
                        if(folder.Folders != null && folder.Folders.GetFirst() != null) {
                            hasSubFolder = true;
                        }

                        // Folders that neither hold contacts nor have subfolders are left out of
                        // the tree.
                        if(hasContactItem || hasSubFolder) {
                            // folder.Name is an expensive getter, so - cache it.
                            string folderName = folder.Name;
                            try {
                                treeViewFolders.BeginUpdate();
                                TreeNode node = nodes.Add(folderName);
                                node.Tag = folder;
                                if(hasContactItem) {
                                    // Checked state comes from the configured StoreID+EntryID key,
                                    // so a folder configured earlier appears checked again.
                                    node.Checked = m_configuredFolders.Contains(folder.StoreID + folder.EntryID);
                                }
                                if(!hasContactItem) {
                                    node.HideCheckBox();
                                }
                                // http://support.microsoft.com/kb/326340/de
                                if(hasSubFolder) {
                                    // A "..." child with a null Tag stands in for unloaded
                                    // subfolders so the node can be expanded;
                                    // treeViewFolders_BeforeExpand replaces it.
                                    node.Nodes.Add("...");
                                }
                            } catch(Exception) {
                                // Do nothing for now
                            } finally {
                                treeViewFolders.EndUpdate();
                            }
                        }
                    }
                }

                // The placeholder is removed only after the new children were added.
                if(removeableNode != null) {
                    try {
                        treeViewFolders.BeginUpdate();
                        nodes.Remove(removeableNode);
                    } catch(Exception) {
                        // Do nothing for now
                    } finally {
                        treeViewFolders.EndUpdate();
                    }
                }
            } catch(Exception exception) {
                m_logger.ErrorException("", exception);
            }
        }

        /// <summary>
        /// Recursive function to browse all folders and subfolders configured to be shown in the folder paths
        /// </summary>
        private void GetChosenFolders(TreeNodeCollection nodes, List<OutlookFolder> checkedContactFolders, List<OutlookFolder> uncheckedContactFolders) {
            // Only loaded nodes are visited, so folders under collapsed, never-expanded nodes end
            // up in neither list and keep their configured state.
            if(checkedContactFolders == null) {
                return;
            }
            if(nodes == null) {
                return;
            }
            if(nodes.Count == 0) {
                return;
            }

            foreach(TreeNode n in nodes) {
                // Placeholder nodes have no MAPIFolder tag and are skipped, but recursion still
                // runs into every node's children.
                if(n.Tag is Microsoft.Office.Interop.Outlook.MAPIFolder folder) {
                    if(n.Checked) {
                        checkedContactFolders.Add(new OutlookFolder(folder.StoreID, folder.EntryID, folder.Name, true));
                    } else {
                        uncheckedContactFolders.Add(new OutlookFolder(folder.StoreID, folder.EntryID, folder.Name, true));
                    }
                }
                GetChosenFolders(n.Nodes, checkedContactFolders, uncheckedContactFolders);
            }
        }

        /// <summary>
        /// Loads children only while the node holds exactly one child with a null Tag, the
        /// placeholder; once real children exist, expanding again does nothing.
        /// </summary>
        private void treeViewFolders_BeforeExpand(object sender, TreeViewCancelEventArgs e) {
            TreeNode node = e.Node;
            if(node.Tag == null)
                return;
            if(node.Nodes.Count != 1)
                return;
            if(node.Nodes[0].Tag != null)
                return;
            var folder = node.Tag as Microsoft.Office.Interop.Outlook.MAPIFolder;
            if(folder == null)
                return;
            AddFoldersAsync(folder.Folders, node.Nodes);
        }

        /// <summary>
        /// Compares sizes and then checks that list1 has no element missing from list2, so order is
        /// ignored: [A, B] and [B, A] count as equal.
        /// </summary>
        private static bool AreListsEqual<T>(List<T> list1, List<T> list2) {
            if(list1.Count != list2.Count)
                return false;

            return !list1.Except(list2).Any();
        }

        private void buttonOk_Click(object sender, EventArgs e) {
            // Each detected change to folders, address lists, sync interval, search fields or a
            // prior cache reset sets this, and the cache is rebuilt only when it is set.
            bool mustWipe = false;

            var checkedContactFolders = new List<OutlookFolder>();
            var uncheckedContactFolders = new List<OutlookFolder>();
            GetChosenFolders(treeViewFolders.Nodes, checkedContactFolders, uncheckedContactFolders);

            foreach(OutlookFolder checkedFolder in checkedContactFolders) {
                bool configured = false;
                foreach(OutlookFolder configuredFolder in m_settings.SearchFolders) {
                    if(checkedFolder.EntryId == configuredFolder.EntryId && checkedFolder.StoreId == configuredFolder.StoreId) {
                        configured = true;
                        break;
                    }
                }
                // A checked folder not yet in SearchFolders, matched by EntryId and StoreId, is
                // appended.
                if(!configured) {
                    m_settings.SearchFolders.Add(checkedFolder);
                    mustWipe = true;
                }
            }

            // An unchecked folder that is in SearchFolders is removed; the break ends the inner
            // loop right after Remove, before the loop goes on over the changed list.
            foreach(OutlookFolder uncheckedFolder in uncheckedContactFolders) {
                foreach(OutlookFolder configuredFolder in m_settings.SearchFolders) {
                    if(uncheckedFolder.EntryId == configuredFolder.EntryId && uncheckedFolder.StoreId == configuredFolder.StoreId) {
                        m_settings.SearchFolders.Remove(configuredFolder);
                        mustWipe = true;
                        break;
                    }
                }
            }

            var configuredAddressListsBefore = new HashSet<string>();
            var configuredAddressListsAfter = new HashSet<string>();

            foreach(OutlookAddressList x in m_settings.SearchAddressLists) {
                configuredAddressListsBefore.Add(x.Id);
            }

            // SearchAddressLists is rebuilt from the checked items, and the ID sets taken before
            // and after decide whether anything changed.
            m_settings.SearchAddressLists.Clear();

            foreach(OutlookAddressList x in checkedListBoxAddressLists.CheckedItems) {
                m_settings.SearchAddressLists.Add(x);
                configuredAddressListsAfter.Add(x.Id);
            }

            if(configuredAddressListsBefore.SetEquals(configuredAddressListsAfter) == false) {
                mustWipe = true;
            }

            m_settings.ParseEMailsForPhoneNumbersInPreview = checkBoxParseEMailsInPreview.Checked;
            m_settings.ParseContactsForPhoneNumbersInPreview = checkBoxParseContactsInPreview.Checked;
            m_settings.ParseEMailsForPhoneNumbersInInspector = checkBoxParseEMailsInInspector.Checked;
            m_settings.ParseContactsForPhoneNumbersInInspector = checkBoxParseContactsInInspector.Checked;

            // Text that is not an integer falls back to the default count; the value is then
            // capped, so "200" becomes MaxCountAllowedCallLogEntries.
            if(!int.TryParse(textBoxCountOfCallerListEntries.Text, out var maxCallLogEntries)) {
                maxCallLogEntries = Settings.DefaultCountCallLogEntries;
            }

            //the maximum value can not be higher than 75 because of dynamic parameters in the dataaccess class => performance reasons
            m_settings.MaxCallLogEntries = Math.Min(maxCallLogEntries, Settings.MaxCountAllowedCallLogEntries);
            m_settings.ShowGroupCallsInProtocol = checkBoxShowGroupCalls.Checked;

            // Only a change away from interval 0 forces a rebuild: 0 to 2 sets mustWipe, while 2
            // to 0 does not.
            if(m_settings.SyncInterval == 0 && m_settings.SyncInterval != comboBoxSyncTime.SelectedIndex) {
                mustWipe = true;
            }
            m_settings.SyncInterval = comboBoxSyncTime.SelectedIndex;
            // SelectedIndex is -1 when nothing is selected, which is stored as 1.
            if(m_settings.SyncInterval < 0) {
                m_settings.SyncInterval = 1;
            }

            var chosenSearchFields = new List<string>();
            foreach(string name in listBoxChosenFields.Items) {
                // Displayed names are mapped back to internal names in the order of the chosen
                // list box.
                if(m_localizedSearchFieldNames2FieldNames.TryGetValue(name, out var fieldName)) {
                    chosenSearchFields.Add(fieldName);
                }
            }

            // Because AreListsEqual ignores order, only reordering the chosen fields keeps the old
            // SearchFields.
            if(AreListsEqual(m_settings.SearchFields, chosenSearchFields) == false) {
                m_settings.SearchFields = chosenSearchFields;
                mustWipe = true;
            }

            // save settings
            AddInModule.CurrentInstance.StoreSettings();

            // reload settings if some elements have been changed
            if(m_contactCacheHasBeenReset && m_settings.SyncInterval != 0) {
                // A cache cleared with the button is rebuilt here unless the sync interval is 0.
                mustWipe = true;
            }

            if(mustWipe == false)
                return;

            // The new folder cache is built from the just-updated settings and handed to the phone
            // number cache for the rebuild.
            var folderCache = new MapiFolderCache();
            folderCache.Initialize(m_settings.SearchFolders, m_settings.SearchAddressLists);

            m_logger.Info("Update phone number cache");
            m_phoneNumberCache.InitializePhoneNumberCache(folderCache, false, false);
        }

        private void buttonClearCache_Click(object sender, EventArgs e) {
            m_logger.Info("Reset phone number cache");
            m_phoneNumberCache.ResetPhoneNumberCache();
            // The reset happens at once, but the rebuild is left to buttonOk_Click, which checks
            // this flag.
            m_contactCacheHasBeenReset = true;
        }

        private void buttonMoveRight_Click(object sender, EventArgs e) {
            MoveItem(true);
        }

        private void buttonMoveLeft_Click(object sender, EventArgs e) {
            MoveItem(false);
        }

        private void listBoxAvailableFields_DoubleClick(object sender, EventArgs e) {
            MoveItem(true);
        }

        private void listBoxChosenFields_DoubleClick(object sender, EventArgs e) {
            MoveItem(false);
        }

        /// <summary>
        /// true moves the selected item from the available list to the chosen list, false moves it
        /// back; nothing happens without a selection.
        /// </summary>
        private void MoveItem(bool leftToRight) {
            ListBox left = leftToRight ? listBoxAvailableFields : listBoxChosenFields;
            ListBox right = !leftToRight ? listBoxAvailableFields : listBoxChosenFields;

            if(left.SelectedItem == null)
                return;
            // Items are the localized strings, so removing by the string value removes the
            // selected entry.
            var selectedItem = left.SelectedItem.ToString();
            left.Items.Remove(selectedItem);
            right.Items.Add(selectedItem);
        }
    }
}
