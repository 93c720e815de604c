/*
 * Defines the shell commands behind the sensor library tree: collapse and expand all, add and
 * remove sensors or collections, undo and redo, rename, and export and import of sensor files.
 * Each command pairs an execute delegate with a can-execute delegate, and most of them call
 * CanSensor to unwrap the tree item view model passed as the command parameter into a typed
 * sensor. Add and remove run inside User transactions on the library's CustomSensorsRootScope,
 * which is the same scope the undo and redo commands read. Export and import get their file names
 * from the active project's storage manager prompt, and both share the static last-used folder.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Media;
using NationalInstruments.Composition;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Core.IO;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.Restricted.SensorLibrary.ViewModel;
using NationalInstruments.SensorLibrary.Resources;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;
using NationalInstruments.SourceModel.Envoys;
using static NationalInstruments.CBSCommon.Controls.TreeViewControl.TreeViewServiceHelper;
using static NationalInstruments.ResourceHelpers;
using PlatformFrameworkStrings = NationalInstruments.PlatformFramework.Resources.LocalizedStrings;
using TreeViewControl = NationalInstruments.CBSCommon.Controls.TreeViewControl;

namespace NationalInstruments.Restricted.SensorLibrary.Shell
{
    /// <summary>Provides access to the sensor library's commands.</summary>
    internal static class SensorLibraryCommands
    {
        /// <summary>
        /// Pack URI prefix for resources in the PlatformFramework assembly; GetPlatformImage joins
        /// a relative image path such as "ProjectExplorer/Images/CollapseAll_16x16.png" onto it.
        /// </summary>
        private const string PlatformFrameworkAssemblyPack = @"pack://application:,,,/NationalInstruments.PlatformFramework;component/";

        /// <summary>
        /// Used both as the suffix of the suggested export file name and in the dialog filter,
        /// where it is substituted twice into the localized pattern.
        /// </summary>
        private const string ExportImportFileExtension = ".SEN";

        /// <summary>
        /// Static, so one value is shared by export and import for the whole process; null until a
        /// dialog first returns files, after which it holds the folder of the first chosen file and
        /// seeds the next dialog's InitialDirectory.
        /// </summary>
        private static string _selectedExportFolder;

        /// <summary>The collapse all command.</summary>
        internal static readonly ICommandEx CollapseAllCommand = new ShellRelayCommand(OnCollapseAll, CanCollapseExpandAll)
        {
            UniqueId = @"NI.SensorLibraryCommands:CollapseAllCommand",
            LabelTitle = LocalizedStrings.MenuTitleCollapseAll,
            SmallImageSource = GetPlatformImage(@"ProjectExplorer/Images/CollapseAll_16x16.png")
        };

        /// <summary>The expand all command.</summary>
        internal static readonly ICommandEx ExpandAllCommand = new ShellRelayCommand(OnExpandAll, CanCollapseExpandAll)
        {
            UniqueId = @"NI.SensorLibraryCommands:ExpandAllCommand",
            LabelTitle = LocalizedStrings.MenuTitleExpandAll,
            SmallImageSource = GetPlatformImage(@"ProjectExplorer/Images/ExpandAll_16x16.png"),
        };

        /// <summary>
        /// Enabled only when the item's Sensor is an ISensorCollection and its
        /// IsAddRemoveRenameAllowed is true (the two-argument CanSensor checks that flag); the new
        /// collection is created under that collection.
        /// </summary>
        internal static readonly ICommandEx AddSensorCollectionCommand = new ShellRelayCommand(
            (parameter, host, site) =>
            {
                // True makes AddSensorOrCollection take a unique collection name and call
                // CreateSensorCollection instead of creating a sensor container.
                var addCollection = true;
                AddSensorOrCollection(host, parameter, addCollection);
            },
            (parameter, host, site) =>
            {
                // Only the result of the check matters here; the out value is discarded.
                if (!CanSensor(parameter, out ISensorCollection containSensorCollection))
                {
                    return false;
                }

                return true;
            })
        {
            UniqueId = @"NI.SensorLibraryCommands:AddSensorCollectionCommand",
            LabelTitle = LocalizedStrings.MenuTitleAddSensorCollection,
            SmallImageSource =
                    new PlatformImage(LoadImage(
                    typeof(SensorLibraryCommands),
                    "Images/AddCollection_16x16.png")),
        };

        /// <summary>
        /// Shares RemoveSensorOrCollection with RemoveSensorCommand, and that method accepts
        /// collections because ISensorCollection satisfies the ISensor constraint; this command's
        /// can-execute narrows enablement to items holding a collection.
        /// </summary>
        internal static readonly ICommandEx RemoveSensorCollectionCommand = new ShellRelayCommand(
            (parameter, host, site) =>
            {
                RemoveSensorOrCollection(host, parameter);
            },
            (parameter, host, site) =>
            {
                if (!CanSensor(parameter, out ISensorCollection sensorCollection))
                {
                    return false;
                }

                return true;
            })
        {
            UniqueId = @"NI.SensorLibraryCommands:RemoveSensorCollectionCommand",
            LabelTitle = LocalizedStrings.MenuTitleRemoveSensorCollection,
            SmallImageSource =
                new PlatformImage(
                    LoadImage(
                        typeof(SensorLibraryCommands),
                        "Images/RemoveCollection_16x16.png")),
        };

        /// <summary>
        /// Can-execute accepts any ISensor, but AddSensorOrCollection only adds when the selected
        /// item's Sensor is an ISensorCollection, and otherwise it returns without change.
        /// </summary>
        internal static readonly ICommandEx AddSensorCommand = new ShellRelayCommand(
            (parameter, host, site) =>
            {
                var addCollection = false;
                AddSensorOrCollection(host, parameter, addCollection);
            },
            (parameter, host, site) =>
            {
                if (!CanSensor(parameter, out ISensor sensor))
                {
                    return false;
                }

                return true;
            })
        {
            UniqueId = @"NI.SensorLibraryCommands:AddSensorCommand",
            LabelTitle = LocalizedStrings.MenuTitleAddSensor,
            SmallImageSource =
                new PlatformImage(
                    LoadImage(
                        typeof(SensorLibraryCommands),
                        "Images/AddSensor_16x16.png")),
        };

        /// <summary>
        /// Enabled for any ISensor on an item that allows add, remove and rename; collections pass
        /// this test too.
        /// </summary>
        internal static readonly ICommandEx RemoveSensorCommand = new ShellRelayCommand(
            (parameter, host, site) =>
            {
                RemoveSensorOrCollection(host, parameter);
            },
            (parameter, host, site) =>
            {
                if (!CanSensor(parameter, out ISensor sensor))
                {
                    return false;
                }

                return true;
            })
        {
            UniqueId = @"NI.SensorLibraryCommands:RemoveSensorCommand",
            LabelTitle = LocalizedStrings.MenuTitleRemoveSensor,
            SmallImageSource =
                new PlatformImage(
                    LoadImage(
                        typeof(SensorLibraryCommands),
                        "Images/RemoveSensor_16x16.png")),
        };

        /// <summary>Undo in CustomSensorTemplates element scope.</summary>
        internal static readonly ICommandEx CustomSensorTemplatesUndoCommand = new ShellRelayCommand(
            (parameter, host, site) =>
            {
                // The library is fetched again on each call; the transaction manager for
                // CustomSensorsRootScope is the one AddSensorOrCollection and
                // RemoveSensorOrCollection record into, so this rolls back the last add or remove.
                var customSensorLibrary = host.GetSharedExportedValue<ISensorLibrary>();
                var transactionManager = customSensorLibrary.GetTransactionManager(customSensorLibrary.CustomSensorsRootScope);
                transactionManager.RollbackLastCommittedTransaction();
            },
            (parameter, host, site) =>
            {
                var customSensorLibrary = host.GetSharedExportedValue<ISensorLibrary>();
                var transactionManager = customSensorLibrary.GetTransactionManager(customSensorLibrary.CustomSensorsRootScope);
                // Enablement follows the manager directly, so the command turns off once nothing
                // is left to roll back in this scope.
                return transactionManager.HasUndoableTransactions;
            })
        { UniqueId = @"NI.SensorLibraryCommands:CustomSensorTemplatesUndoCommand", LabelTitle = PlatformFrameworkStrings.DocumentCommands_Undo, SmallImageSource = GetPlatformImage(@"SourceModel/Shell/Images/Undo_16x16.png") };

        /// <summary>Redo in CustomSensorTemplates element scope.</summary>
        internal static readonly ICommandEx CustomSensorTemplatesRedoCommand = new ShellRelayCommand(
            (parameter, host, site) =>
            {
                var customSensorLibrary = host.GetSharedExportedValue<ISensorLibrary>();
                var transactionManager = customSensorLibrary.GetTransactionManager(customSensorLibrary.CustomSensorsRootScope);
                // Recommits the most recent rolled-back user transaction in the same scope the
                // undo command uses.
                transactionManager.RecommitLastRolledBackUserTransaction();
            },
            (parameter, host, site) =>
            {
                var customSensorLibrary = host.GetSharedExportedValue<ISensorLibrary>();
                var transactionManager = customSensorLibrary.GetTransactionManager(customSensorLibrary.CustomSensorsRootScope);
                return transactionManager.HasRedoableTransactions;
            })
        { UniqueId = @"NI.SensorLibraryCommands:CustomSensorTemplatesRedoCommand", LabelTitle = PlatformFrameworkStrings.DocumentCommands_Redo, SmallImageSource = GetPlatformImage(@"SourceModel/Shell/Images/Redo_16x16.png") };

        /// <summary>
        /// Can-execute reads CanRename from the tree item view model, and execute starts inline
        /// editing on the item's visual; the sensor model itself is not touched here.
        /// </summary>
        internal static readonly ICommandEx RenameSensorCommand = new ShellRelayCommand(OnRenameSensor, CanRenameSensor)
        {
            UniqueId = @"NI.SensorLibraryCommands:RenameSensorCommand",
            LabelTitle = LocalizedStrings.MenuTitleRenameSensor,
            SmallImageSource = LoadImage(
                typeof(SensorLibraryCommands),
                "Images/RenameSensor_16x16.png"),
        };

        /// <summary>
        /// Passes false for the permission check, so any item holding an ISensor, including a
        /// collection, can be exported even when IsAddRemoveRenameAllowed is false.
        /// </summary>
        internal static readonly ICommandEx ExportSensorCommand = new ShellRelayCommand(
            async (parameter, host, site) =>
            {
                await ExportSensorAsync(host, parameter);
            },
            (parameter, host, site) =>
            {
                var checkIsAddRemoveRenameAllowed = false;
                if (!CanSensor(parameter, checkIsAddRemoveRenameAllowed, out ISensor sensor))
                {
                    return false;
                }

                return true;
            })
        {
            UniqueId = @"NI.SensorLibraryCommands:ExportSensorCommand",
            LabelTitle = LocalizedStrings.MenuTitleExportSensor,
            SmallImageSource =
                    new PlatformImage(LoadImage(
                    typeof(SensorLibraryCommands),
                    "Images/ExportSensor_16x16.png")),
        };

        /// <summary>
        /// Enablement requires a collection with IsAddRemoveRenameAllowed true, whereas
        /// ImportSensorAsync itself re-checks only that the item holds a collection.
        /// </summary>
        internal static readonly ICommandEx ImportSensorCommand = new ShellRelayCommand(
            async (parameter, host, site) =>
            {
                await ImportSensorAsync(host, parameter);
            },
            (parameter, host, site) =>
            {
                var checkIsAddRemoveRenameAllowed = true;
                if (!CanSensor(parameter, checkIsAddRemoveRenameAllowed, out ISensorCollection sensorCollection))
                {
                    return false;
                }

                return true;
            })
        {
            UniqueId = @"NI.SensorLibraryCommands:ImportSensorCommand",
            LabelTitle = LocalizedStrings.MenuTitleImportSensor,
            SmallImageSource =
                    new PlatformImage(LoadImage(
                    typeof(SensorLibraryCommands),
                    "Images/ImportSensor_16x16.png")),
        };

        /// <summary>
        /// Casts directly, so the parameter must be a TreeViewItemViewModel; any other value throws
        /// InvalidCastException rather than returning false.
        /// </summary>
        private static bool CanRenameSensor(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
        {
            return ((TreeViewControl.ViewModels.TreeViewItemViewModel)parameter.Parameter).CanRename;
        }

        private static void OnRenameSensor(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
        {
            // The search starts at the command target's parent and climbs the visual tree until it
            // reaches the enclosing TreeViewItemControlBase; the loop relies on such an ancestor
            // existing.
            var treeViewItemControlBase = System.Windows.Media.VisualTreeHelper.GetParent(parameter.AssociatedVisual.CommandTarget as DependencyObject);
            while (!(treeViewItemControlBase is TreeViewControl.View.TreeViewItemControlBase))
            {
                treeViewItemControlBase = System.Windows.Media.VisualTreeHelper.GetParent(treeViewItemControlBase);
            }

            (treeViewItemControlBase as TreeViewControl.View.TreeViewItemControlBase).StartRename();
        }

        /// <summary>
        /// Returns true only for an ObservableCollection of TreeViewItemViewModel where at least
        /// one top-level item has children; another parameter type, an empty collection, or a
        /// collection of leaves gives false.
        /// </summary>
        private static bool CanCollapseExpandAll(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
        {
            var treeViewItemViewModels = parameter.Parameter as ObservableCollection<TreeViewControl.ViewModels.TreeViewItemViewModel>;
            if (treeViewItemViewModels != null)
            {
                if (treeViewItemViewModels.Any(
                    (r) =>
                    {
                        return r.Children.Any();
                    }))
                {
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Copies the item references into a collection typed as ITreeViewItem, which is what
        /// CollapseAll takes; the view models are the same objects, so the collapse acts on the
        /// live tree. Can-execute ensures the cast does not yield null.
        /// </summary>
        private static void OnCollapseAll(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
        {
            CollapseAll(new ObservableCollection<TreeViewControl.ViewModels.ITreeViewItem>(parameter.Parameter as ObservableCollection<TreeViewControl.ViewModels.TreeViewItemViewModel>));
        }

        private static void OnExpandAll(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
        {
            // Same copy as OnCollapseAll, handed to ExpandAll.
            ExpandAll(new ObservableCollection<TreeViewControl.ViewModels.ITreeViewItem>(parameter.Parameter as ObservableCollection<TreeViewControl.ViewModels.TreeViewItemViewModel>));
        }

        /// <summary>
        /// Builds an absolute pack URI from PlatformFrameworkAssemblyPack plus the relative path,
        /// and wraps the loaded image for use as a command icon.
        /// </summary>
        private static PlatformImage GetPlatformImage(string relativePath)
        {
            Uri platformImageUri = new Uri(LongPath.Combine(PlatformFrameworkAssemblyPack, relativePath), UriKind.RelativeOrAbsolute);
            return new PlatformImage(LoadImage(platformImageUri));
        }

        /// <summary>
        /// The default overload also requires IsAddRemoveRenameAllowed, which is the rule used by
        /// the add, remove and import-enable checks.
        /// </summary>
        private static bool CanSensor<T>(ICommandParameter parameter, out T sensor)
            where T : ISensor
        {
            return CanSensor(parameter, true, out sensor);
        }

        /// <summary>
        /// Three gates in order: the parameter must be an ISensorTreeViewItemViewModel, the
        /// permission flag must pass when requested, and its Sensor must be a T. For example, an
        /// item holding a plain sensor with T as ISensorCollection fails the last gate and returns
        /// false with sensor left at default.
        /// </summary>
        private static bool CanSensor<T>(ICommandParameter parameter, bool checkIsAddRemoveRenameAllowed, out T sensor)
            where T : ISensor
        {
            // Assigned first so every false return leaves the out value at null for reference
            // types.
            sensor = default(T);
            if (!(parameter.Parameter is ISensorTreeViewItemViewModel sensorTreeViewItemViewModel))
            {
                return false;
            }

            if (checkIsAddRemoveRenameAllowed && !sensorTreeViewItemViewModel.IsAddRemoveRenameAllowed)
            {
                return false;
            }

            if (!(sensorTreeViewItemViewModel.Sensor is T))
            {
                return false;
            }

            sensor = (T)sensorTreeViewItemViewModel.Sensor;

            return true;
        }

        /// <summary>
        /// Returns early unless the selected item allows add and remove and holds a collection,
        /// which becomes the parent of the new item.
        /// </summary>
        private static void AddSensorOrCollection(ICompositionHost host, ICommandParameter parameter, bool addCollection)
        {
            if (!CanSensor(parameter, out ISensorCollection parentSensorCollection))
            {
                return;
            }

            // The unique name is taken against the parent before the collection or sensor is
            // created, so it does not clash with a sibling's name.
            var name = SourceModelHelper.GetUniqueName(parentSensorCollection, addCollection ? typeof(ISensorCollection) : typeof(ISensor));
            // The create methods used below are called on the concrete SensorLibrary type, so the
            // shared ISensorLibrary export is cast to it.
            var customSensorLibrary = host.GetSharedExportedValue<ISensorLibrary>() as Restricted.SensorLibrary.SourceModel.SensorLibrary;
            // A new sensor is of type Custom; with an empty subtype the factory makes it Custom too.
            var sensorOrCollection = addCollection
                ? customSensorLibrary.CreateSensorCollection(name)
                : customSensorLibrary.GetSensorForContainer(customSensorLibrary.CreateSensorContainer(name, "Custom", string.Empty));

            // The add goes in a User transaction on the custom sensors scope. That is the
            // scope the undo and redo commands read, so the new item can be undone.
            using (var transaction = customSensorLibrary.GetTransactionManager(customSensorLibrary.CustomSensorsRootScope).BeginTransaction(addCollection ? "Add SensorCollection" : "Add Sensor", TransactionPurpose.User))
            {
                // The add happens after the transaction begins and before Commit, so the change is
                // recorded as one undoable step.
                parentSensorCollection.Add(sensorOrCollection);
                transaction.Commit();
            }
        }

        /// <summary>
        /// Removes the selected sensor or collection from its owner inside a User transaction on
        /// the custom sensors scope, which makes it undoable through
        /// CustomSensorTemplatesUndoCommand.
        /// </summary>
        private static void RemoveSensorOrCollection(ICompositionHost host, ICommandParameter parameter)
        {
            if (!CanSensor(parameter, out ISensor sensor))
            {
                return;
            }

            var customSensorLibrary = host.GetSharedExportedValue<ISensorLibrary>() as Restricted.SensorLibrary.SourceModel.SensorLibrary;
            var transactionManager = customSensorLibrary.GetTransactionManager(customSensorLibrary.CustomSensorsRootScope);
            // The element's Owner is cast to ISensorCollection, so this assumes every removable
            // sensor sits directly inside a collection.
            var parentCollection = (ISensorCollection)((Element)sensor).Owner;
            // The transaction is named "Remove Sensor" for collections too.
            using (var activeTransaction = transactionManager.BeginTransaction("Remove Sensor", TransactionPurpose.User))
            {
                parentCollection.Remove(sensor);
                activeTransaction.Commit();
            }
        }

        private static IStorageManager GetStorageManager(ICompositionHost host)
        {
            // Null when there is no active project; both export and import treat that as "do
            // nothing".
            return host.GetSharedExportedValue<IDocumentManager>().ActiveProject?.StorageManager;
        }

        /// <summary>
        /// Turns the callback-based PromptForStorageName into a Task: an exception from the
        /// callback faults the task, so it is rethrown at the await in ExportSensorAsync or
        /// ImportSensorAsync, and otherwise the chosen files become the result.
        /// </summary>
        private static Task<IEnumerable<FileStreamInfo>> ShowOpenSaveDialogAsync(IStorageManager storageManager, PromptForStorageNameOptions options)
        {
            var tcs = new TaskCompletionSource<IEnumerable<FileStreamInfo>>();
            storageManager.PromptForStorageName(
                options,
                PlatformDispatcher.EmptyDispatcher, (fileInfos, exception) =>
                {
                    if (exception != null)
                    {
                        tcs.SetException(exception);
                    }
                    else
                    {
                        tcs.SetResult(fileInfos);
                    }
                });

            return tcs.Task;
        }

        private static string GetFileFilter()
        {
            // Both placeholders of the localized filter receive ".SEN", giving a single file type
            // pattern for the dialog.
            return string.Format(CultureInfo.CurrentCulture, LocalizedStrings.ImportFilter, ExportImportFileExtension, ExportImportFileExtension);
        }

        /// <summary>
        /// Exports the selected sensor to one file chosen in a save prompt; cancelling, or having
        /// no active project, leaves everything unchanged.
        /// </summary>
        private static async Task ExportSensorAsync(ICompositionHost host, ICommandParameter parameter)
        {
            var checkIsAddRemoveRenameAllowed = false;
            if (!CanSensor(parameter, checkIsAddRemoveRenameAllowed, out ISensor sensor))
            {
                return;
            }

            var storageManager = GetStorageManager(host);
            if (storageManager == null)
            {
                return;
            }

            // The suggested name is the sensor name plus ".SEN" with the current UTC date attached
            // by the helper, then passed through GetValidFileName so it can be used as a file
            // name.
            var fileName = SourceModelHelper.AttachCurrentUtcDate(sensor.Name + ExportImportFileExtension);
            fileName = SourceModelHelper.GetValidFileName(fileName);

            var promptForStorageNameOptions = new PromptForStorageNameOptions(null)
            {
                Title = string.Format(CultureInfo.CurrentCulture, LocalizedStrings.DialogTitleExportSensor, sensor.Name),
                InitialDirectory = _selectedExportFolder,
                InitialFileName = fileName,
                Pattern = GetFileFilter(),
                MultiSelect = true,
                PromptForOpen = false,
                TargetStorageManager = storageManager,
            };

            var fileInfos = await ShowOpenSaveDialogAsync(storageManager, promptForStorageNameOptions);
            // An empty result means the user cancelled, so the remembered folder is left unchanged
            // as well.
            if (!fileInfos.Any())
            {
                return;
            }

            // Remembers the chosen folder so the next export or import dialog opens there.
            _selectedExportFolder = SourceModelHelper.GetValidPath(LongPath.GetDirectoryName(fileInfos.First().StorageName));
            // The file is written to the path the prompt answers, with the name the user chose there.
            fileName = fileInfos.First().StorageName;

            // export if we have a save file name
            var qualifiedName = sensor.QualifiedName;

            var sensorLibrary = host.GetSharedExportedValue<ISensorLibrary>();
            // The library exports by qualified name, so the sensor is looked up again inside the
            // library rather than passed as an object.
            sensorLibrary.ExportSensor(qualifiedName, fileName);
        }

        /// <summary>
        /// Imports every chosen file into the selected collection, giving each a name unique within
        /// that collection, all within one transaction on the custom sensors scope.
        /// </summary>
        private static async Task ImportSensorAsync(ICompositionHost host, ICommandParameter parameter)
        {
            var checkIsAddRemoveRenameAllowed = false;
            if (!CanSensor(parameter, checkIsAddRemoveRenameAllowed, out ISensorCollection sensorCollection))
            {
                return;
            }

            var storageManager = GetStorageManager(host);
            if (storageManager == null)
            {
                return;
            }

            var promptForStorageNameOptions = new PromptForStorageNameOptions(null)
            {
                Title = LocalizedStrings.DialogTitleImportSensor,
                InitialDirectory = _selectedExportFolder,
                Pattern = GetFileFilter(),
                MultiSelect = true,
                PromptForOpen = true,
                TargetStorageManager = storageManager
            };

            var fileInfos = await ShowOpenSaveDialogAsync(storageManager, promptForStorageNameOptions);
            if (!fileInfos.Any())
            {
                return;
            }

            // As in export, the folder of the first chosen file becomes the start folder for the
            // next dialog.
            _selectedExportFolder = SourceModelHelper.GetValidPath(LongPath.GetDirectoryName(fileInfos.First().StorageName));

            var sensorLibrary = host.GetSharedExportedValue<ISensorLibrary>();
            // A mutable copy of the parent's path; each loop pass appends one child name and
            // removes it again, so the list holds only the parent path between files.
            var parentQualifiedName = sensorCollection.QualifiedName.Identifiers.ToList();

            // One transaction covers all files, so the imports are committed together by the
            // single Commit after the loop.
            using (var transaction = sensorLibrary.GetTransactionManager(sensorLibrary.CustomSensorsRootScope).BeginTransaction("Import Sensor(s)", TransactionPurpose.InternalUpdate))
            {
                foreach (var fileInfo in fileInfos)
                {
                    // obtain the name 
                    var nameWithoutExtension = LongPath.GetFileNameWithoutExtension(fileInfo.StorageName);
                    // The file name without its extension becomes the sensor name, made unique
                    // against the target collection so it does not clash with an existing sibling.
                    nameWithoutExtension = SourceModelHelper.GetUniqueName(sensorCollection, nameWithoutExtension);

                    parentQualifiedName.Add(nameWithoutExtension);
                    // For a parent path A, B and a file named C, this builds the qualified name A,
                    // B, C for the imported sensor.
                    var qualifiedName = new QualifiedName(parentQualifiedName);

                    sensorLibrary.ImportSensor(fileInfo.StorageName, qualifiedName);
                    // Removing the appended name brings the list back to the parent path before
                    // the next file is processed.
                    parentQualifiedName.Remove(nameWithoutExtension);
                }

                transaction.Commit();
            }
        }
    }
}
