using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using NationalInstruments.CBSCommon.Controls.TreeViewControl;
using NationalInstruments.Composition;
using NationalInstruments.Core;
using NationalInstruments.Restricted.SensorLibrary.Shell;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.SensorLibrary.Shell;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.ViewModel
{
    internal sealed class SensorLibraryToolWindowViewModel : ToolWindowViewModelBase,
        CBSCommon.Controls.TreeViewControl.ViewModels.ITreeViewViewModel, IProvideCommandContent,
        IChainedService, IWeightedService, ICommandSourceLocator
    {
        #region Private Variable

        private ISensorLibrary _sensorLibrary;
        #endregion

        #region Constructor

        /// <summary>
        /// Creates a new <see cref="SensorLibraryToolWindowViewModel"/> instance
        /// </summary>
        /// <param name="editSite"> ToolWindow editSite.</param>
        /// <param name="documentManager">DocumentManager</param>
        public SensorLibraryToolWindowViewModel(ToolWindowEditSite editSite,
            IDocumentManager documentManager)
        {
            EditSite = editSite;
            CreateViewHandler = () =>
            {
                var control = new SensorLibraryControl();
                // The context menu handler is attached to each control created by this handler,
                // and the control's DataContext is this view model.
                ContextMenuSupport.AddCreateContextMenuHandler(control, HandleCreateContextMenu);
                control.DataContext = this;
                return control;
            };
            // Initialize reads SensorLibrary through Host, so EditSite must be assigned first.
            Initialize();
        }
        #endregion

        #region Public Properties

        /// <summary>
        /// Roots
        /// </summary>
        public ObservableCollection<CBSCommon.Controls.TreeViewControl.ViewModels.TreeViewItemViewModel> Roots { get; private set; }

        /// <summary>
        /// ICompositionHost
        /// </summary>
        private ICompositionHost Host
        {
            get { return EditSite.Host; }
        }

        /// <summary>
        /// ISensorLibrary
        /// </summary>
        private ISensorLibrary SensorLibrary
        {
            get
            {
                if (_sensorLibrary == null)
                {
                    // The library is fetched from the host on first use and cached. EditSite must
                    // be set before this is read, which the constructor does before calling
                    // Initialize.
                    _sensorLibrary = Host.GetSharedExportedValue<ISensorLibrary>();
                }
                return _sensorLibrary;
            }
        }
        #endregion

        #region Private Methods

        private void Initialize()
        {
            Roots = new ObservableCollection<CBSCommon.Controls.TreeViewControl.ViewModels.TreeViewItemViewModel>();
            InitializeSensorLibrary();
            AddSensorsToTree();
        }

        /// <summary>
        /// Initialize Sensor Library with some sensors.
        /// </summary>
        private void InitializeSensorLibrary()
        {
            // Create Built-in Sensor Library
            var builtInSensorsRootScope = SensorLibrary.BuiltInSensorsRootScope;
            var builtInSensorLibrary = SensorLibrary.GetSensorCollection(builtInSensorsRootScope);
            var builtInSensorsTransaction = SensorLibrary.GetTransactionManager(builtInSensorsRootScope);
            // These variables are declared outside the if block but are only meaningful inside it.
            // sensorPath is reused for the custom sensors later.
            QualifiedName sensorPath = default(QualifiedName);
            var builtInSensorLibraryName = String.Empty;
            var temperature = String.Empty;
            var tempMeasurementType = String.Empty;
            var thermocouple_System = String.Empty;
            // Built-in sensors are created only when the built-in scope is empty. On later runs
            // the existing library is kept and nothing is recreated.
            if (!builtInSensorLibrary.Any())
            {
                using (var builtInSensors = builtInSensorsTransaction.BeginTransaction(
                    "Create new Built-In sensors",
                    TransactionPurpose.LoadFromFile))
                {
                    builtInSensorLibraryName = "Vendor Built-In Sensors";
                    temperature = "Temperature";
                    tempMeasurementType = "Temperature";

                    // Thermocouple
                    thermocouple_System = "Thermocouple";

                    // E Type
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        temperature, thermocouple_System, "E Type");
                    SensorLibrary.CreateSensor(sensorPath, tempMeasurementType, thermocouple_System);

                    // J Type
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        temperature, thermocouple_System, "J Type");
                    SensorLibrary.CreateSensor(sensorPath, tempMeasurementType, thermocouple_System);

                    // K Type
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        temperature, thermocouple_System, "K Type");
                    SensorLibrary.CreateSensor(sensorPath, tempMeasurementType, thermocouple_System);

                    // T Type
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        temperature, thermocouple_System, "T Type");
                    SensorLibrary.CreateSensor(sensorPath, tempMeasurementType, thermocouple_System);

                    // RTD
                    var rtd_System = "RTD";

                    // 3-Wire
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        temperature, rtd_System, "3-Wire");
                    SensorLibrary.CreateSensor(sensorPath, tempMeasurementType, rtd_System);

                    // Custom
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        temperature, rtd_System, "Custom");
                    SensorLibrary.CreateSensor(sensorPath, tempMeasurementType, "Custom");

                    // Honeywell
                    var honeywell = "Honeywell";
                    var loadCell = "Load Cells";
                    // No sensor type covers load cells, so they are custom sensors; the factory
                    // makes the empty subtype Custom as well.
                    var loadCellMeasurementType = "Custom";

                    // High Range Tension (Model 123)
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        honeywell, loadCell, "High Range Tension (Model 123)");
                    SensorLibrary.CreateSensor(sensorPath, loadCellMeasurementType, String.Empty);

                    // Low Range Tension (Model 125)
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        honeywell, loadCell, "Low Range Tension (Model 125)");
                    SensorLibrary.CreateSensor(sensorPath, loadCellMeasurementType, String.Empty);

                    // Mid Range Precision (Model 31)
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        honeywell, loadCell, "Mid Range Precision (Model 31)");
                    SensorLibrary.CreateSensor(sensorPath, loadCellMeasurementType, String.Empty);

                    // Precision Low-Profile (Model 41)
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        honeywell, loadCell, "Precision Low-Profile (Model 41)");
                    SensorLibrary.CreateSensor(sensorPath, loadCellMeasurementType, String.Empty);

                    // Subminiature Compression (Model 13)
                    sensorPath = new QualifiedName(builtInSensorsRootScope, builtInSensorLibraryName,
                        honeywell, loadCell, "Subminiature Compression (Model 13)");
                    SensorLibrary.CreateSensor(sensorPath, loadCellMeasurementType, String.Empty);
                    builtInSensors.Commit();
                }
            }
            // All transactions on the built-in scope are cleared whether or not anything was
            // created, so the user can never undo the built-in content.
            builtInSensorsTransaction.DiscardAllTransactions();

            // Create Custom Sensor Library
            var customSensorsRootScope = SensorLibrary.CustomSensorsRootScope;
            var customSensorLibrary = SensorLibrary.GetSensorCollection(customSensorsRootScope);
            var customSensorsTransactionManager = SensorLibrary.GetTransactionManager(customSensorsRootScope);
            if (!customSensorLibrary.Any())
            {
                using (var customSensors = customSensorsTransactionManager.BeginTransaction(
                    "Create new Custom sensors",
                    TransactionPurpose.LoadFromFile))
                {
                    var customSensorLibraryName = "Custom Sensors";

                    // Temperature
                    var myTemp = "Temperature";
                    sensorPath = new QualifiedName(customSensorsRootScope,
                        customSensorLibraryName,
                        "My Thermocouple");
                    SensorLibrary.CreateSensor(sensorPath, myTemp, "Thermocouple");

                    // Electrical
                    var myElectrical = "Electrical";
                    sensorPath = new QualifiedName(customSensorsRootScope,
                        customSensorLibraryName,
                        "My Voltage");
                    SensorLibrary.CreateSensor(sensorPath, myElectrical, "Voltage");

                    customSensors.Commit();
                }
                // Clearing the history after seeding means the first undo a user sees is their own
                // change, not the creation of the default custom sensors.
                customSensorsTransactionManager.DiscardAllTransactions();
            }
        }

        /// <summary>
        /// Builds the TreeViewItemViewModel from SensorLibrary.
        /// Adds built-in sensors and then custom sensors to tree.
        /// </summary>
        private void AddSensorsToTree()
        {
            var builtInSensorCollection = SensorLibrary.GetSensorCollection(SensorLibrary.BuiltInSensorsRootScope);
            // Built-in items are read-only in the tree. This flag passes to every descendant
            // through GetViewModelForSensor.
            const bool isAddRemoveRenameAllowed = false;
            // Built-in roots are added before custom roots, so built-in items always appear first
            // in Roots.
            AddSensorsToTree(builtInSensorCollection, isAddRemoveRenameAllowed);

            const bool isCustomSensorAddRemoveRenameAllowed = true;
            var customSensorCollection = SensorLibrary.GetSensorCollection(SensorLibrary.CustomSensorsRootScope);
            AddSensorsToTree(customSensorCollection, isCustomSensorAddRemoveRenameAllowed);
        }

        /// <summary>
        /// Creates and adds SensorTreeViewItemViewModel corresponding to all the sensors in the provided sensorCollection
        /// to the tree.
        /// </summary>
        /// <param name="sensorCollection">Collection of sensors for which SensorTreeViewItemViewModel is created.</param>
        /// <param name="isAddRemoveRenameAllowed">Indicates whether rename or add/remove is allowed for the sensor tree view items in the sensorCollection.</param>
        private void AddSensorsToTree(IEnumerable<ISensor> sensorCollection, bool isAddRemoveRenameAllowed)
        {
            // Top-level items have no parent view model. Only the recursion in
            // GetViewModelForSensor passes a real parent.
            SensorTreeViewItemViewModel parentSensorItemViewModel = null;
            foreach (var sensor in sensorCollection)
            {
                var sensorTreeViewItemViewModel = GetViewModelForSensor(sensor, parentSensorItemViewModel, isAddRemoveRenameAllowed);
                if (sensorTreeViewItemViewModel != null)
                {
                    Roots.Add(sensorTreeViewItemViewModel);
                }
            }
        }

        /// <summary>
        /// Gets  and creates TreeViewItemViewModel corresponding to the sensor.
        /// </summary>
        /// <param name="sensor">Sensor for which TreeviewItemViewModel is to be created</param>
        /// <param name="parentViewModel">Parent SensorTreeViewItemViewModel.</param>    
        /// <param name="isAddRemoveRenameAllowed">Indicates whether rename or add/remove is allowed for the sensor tree view item </param>
        /// <returns>Instance of SensorTreeViewItemViewModel corresponding to the sensor</returns>
        private SensorTreeViewItemViewModel GetViewModelForSensor(ISensor sensor, SensorTreeViewItemViewModel parentViewModel,
            bool isAddRemoveRenameAllowed)
        {
            // A non-null result means the sensor is a collection (folder). Its view model is
            // built, then its subsensors are added recursively, depth first, in the order of the
            // collection.
            var collection = SensorLibrary.GetCollectionForSensor(sensor);
            SensorTreeViewItemViewModel sensorTreeViewItemViewModel;
            if (collection != null)
            {
                sensorTreeViewItemViewModel = CreateSensorTreeViewItemViewModel(collection, isAddRemoveRenameAllowed, parentViewModel);
                foreach (var innerSensor in collection.SubSensorCollection)
                {
                    var sensorItemViewModel = GetViewModelForSensor(innerSensor, sensorTreeViewItemViewModel,
                        isAddRemoveRenameAllowed);
                    if (sensorItemViewModel != null)
                    {
                        sensorTreeViewItemViewModel.AddChild(sensorItemViewModel);
                    }
                }
                return sensorTreeViewItemViewModel;
            }

            // A sensor that is not a collection becomes a leaf item with no children.
            return CreateSensorTreeViewItemViewModel(sensor, isAddRemoveRenameAllowed, parentViewModel);
        }

        private void HandleCreateContextMenu(object sender, RoutedEventArgs e)
        {
            var ceArgs = (CreateContextMenuRoutedEventArgs)e;

            var sensorLibraryControl = sender as SensorLibraryControl;
            if (sensorLibraryControl == null)
            {
                ceArgs.Handled = false;
                return;
            }

            // Selection is read from the control's DataContext, which CreateViewHandler sets to
            // this view model.
            var allSelectedItemsViewModels = TreeViewServiceHelper.GetSelectedItems(((SensorLibraryToolWindowViewModel)sensorLibraryControl.DataContext).Roots)
                .Cast<ISensorTreeViewItemViewModel>();

            // With zero or several items selected no menu entries are added, and Handled is set so
            // no default menu appears either.
            if (!allSelectedItemsViewModels.HasExactly(1))
            {
                ceArgs.Handled = true; // non-standard behavior: prevent the default dev env context menu from being shown
                return;
            }

            var singleSelectedItemViewModel = allSelectedItemsViewModels.First();
            // Collections get import, rename and add/remove folder and sensor commands. Plain
            // sensors get export, rename and remove instead. A sensor with neither a collection
            // nor a container gets no entries.
            var sensorCollection = SensorLibrary.GetCollectionForSensor(singleSelectedItemViewModel.Sensor);
            if (sensorCollection != null)
            {
                ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.ImportSensorCommand, singleSelectedItemViewModel));
                ceArgs.Add(new ShellCommandInstance(CommandHelpers.SeparatorItem));

                ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.RenameSensorCommand, singleSelectedItemViewModel));
                ceArgs.Add(new ShellCommandInstance(CommandHelpers.SeparatorItem));

                ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.AddSensorCollectionCommand, singleSelectedItemViewModel));
                ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.RemoveSensorCollectionCommand, singleSelectedItemViewModel));
                ceArgs.Add(new ShellCommandInstance(CommandHelpers.SeparatorItem));

                ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.AddSensorCommand, singleSelectedItemViewModel));
            }
            else
            {
                var container = SensorLibrary.GetContainerForSensor(singleSelectedItemViewModel.Sensor);
                if (container != null)
                {
                    ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.ExportSensorCommand, singleSelectedItemViewModel));
                    ceArgs.Add(new ShellCommandInstance(CommandHelpers.SeparatorItem));

                    ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.RenameSensorCommand, singleSelectedItemViewModel));
                    ceArgs.Add(new ShellCommandInstance(CommandHelpers.SeparatorItem));

                    ceArgs.Add(new ShellCommandInstance(SensorLibraryCommands.RemoveSensorCommand, singleSelectedItemViewModel));
                }
            }
        }

        /// <summary>
        /// Creates a new SensorTreeViewItemViewModel
        /// </summary>
        /// <param name="sensor">Sensor corresponding to the SensorTreeViewItemViewModel to be created.</param>
        /// <param name="isAddRemoveRenameAllowed">Indicates whether rename or add/remove is allowed for the sensor tree view item </param>
        /// <param name="parentSensorTreeViewItemViewModel">Parent SensorTreeViewItemViewModel.</param>    
        /// <returns>Instance of a new SensorTreeViewItemViewModel.</returns>
        private static SensorTreeViewItemViewModel CreateSensorTreeViewItemViewModel(ISensor sensor,
            bool isAddRemoveRenameAllowed, SensorTreeViewItemViewModel parentSensorTreeViewItemViewModel)
        {
            return new SensorTreeViewItemViewModel(sensor, isAddRemoveRenameAllowed,
                parentSensorTreeViewItemViewModel) { IsExpanded = true };
        }

        #endregion Private Methods

        #region IProvideCommandContent Members

        /// <summary>
        /// Gets the context for the menu and toolbar SensorLibrary commands
        /// </summary>
        public string EditingContext
        {
            // The full type name serves as the editing context for the toolbar commands.
            get { return GetType().FullName; }
        }

        /// <summary>
        /// Creates the context menu for the toolbar commands
        /// </summary>
        /// <param name="context">The context menu</param>
        public void CreateCommandContent(ICommandPresentationContext context)
        {
            using (context.AddSensorLibraryToolBarContent())
            using (context.AddGroup(ShellToolBar.LeftGroupCommand))
            {
                // Expand and collapse act on the Roots collection directly. Undo and redo get this
                // view model as their parameter.
                context.Add(new ShellCommandInstance(SensorLibraryCommands.ExpandAllCommand, Roots));
                context.Add(new ShellCommandInstance(SensorLibraryCommands.CollapseAllCommand, Roots));
                context.Add(new ShellCommandInstance(SensorLibraryCommands.CustomSensorTemplatesUndoCommand, this));
                context.Add(new ShellCommandInstance(SensorLibraryCommands.CustomSensorTemplatesRedoCommand, this));
            }
        }

        #endregion

        #region IChainedService and IWeightedService Members

        /// <summary>
        /// Indicates whether this service handles the request exclusively
        /// </summary>
        public bool GetHandled<T>()
        {
            // Returning false lets other chained services handle the request too.
            return false;
        }

        /// <summary>
        /// Gets the weight of this service
        /// </summary>
        public double GetWeight<T>()
        {
            return 0.5;
        }

        #endregion

        #region ICommandSourceLocator Members

        /// <summary>
        /// Finds the command source of a toolbar command, showing the tool window if needed
        /// </summary>
        /// <param name="command">The command to find</param>
        /// <param name="editSite">The document edit site</param>
        /// <param name="show">True to show the tool window</param>
        /// <returns>The command source, or null if the command is not on the toolbar</returns>
        public ICommandSourceEx FindCommandSource(ICommandEx command, DocumentEditSite editSite, bool show)
        {
            // Only commands placed on this window's toolbar are resolved. Any other command
            // returns null.
            if (ToolBarContext.Commands.Any(item => CommandHelpers.AreEqual(command, item)))
            {
                var control = editSite.ShowToolWindow(SensorLibraryToolWindowType.SensorLibraryToolWindowTypeId, show)
                    .AsType<SensorLibraryControl>();
                // The template is applied so the ToolBar part exists before it is accessed, even
                // if the window has just been shown.
                control.ApplyTemplate();
                return control.ToolBar.ViewModel.FindCommandSource(command, show);
            }
            return null;
        }

        #endregion
    }

    class SensorTreeViewDragDropSupport : CBSCommon.Controls.TreeViewControl.ViewModels.Services.IDragDropSupport
    {
        private readonly SensorTreeViewItemViewModel _treeViewItemViewModel;

        /// <summary>
        /// The constructor.
        /// </summary>
        /// <param name="viewModel"></param>
        public SensorTreeViewDragDropSupport(SensorTreeViewItemViewModel viewModel)
        {
            _treeViewItemViewModel = viewModel;
        }

        /// <summary>
        /// Determines if an item being dragged (already stored in the View Model) can be dropped onto the
        /// selected target item. This check should prevent dropping the item onto 'illegal' targets.
        /// </summary>
        /// <param name="targetItem">The target ITreeViewItem.</param>
        /// <param name="copyItem">True to copy the item, false to move the item.</param>
        /// <returns>True indicates the drop operation is allowed.</returns>
        public bool CanBeDropped(CBSCommon.Controls.TreeViewControl.ViewModels.ITreeViewItem targetItem, bool copyItem)
        {
            var targetModel = targetItem as SensorTreeViewItemViewModel;

            if (copyItem)
            {
                return CanBeDroppedCopy(_treeViewItemViewModel, targetModel);
            }

            return CanBeDroppedMove(_treeViewItemViewModel, targetModel);
        }

        /// <summary>
        /// Determines if an item can be 'dragged'.
        /// </summary>
        /// <returns>True if the item can be dragged.</returns>
        public bool CanDrag()
        {
            // Dragging follows the same flag, so built-in sensors can never be dragged.
            return _treeViewItemViewModel.IsAddRemoveRenameAllowed;
        }

        /// <summary>
        /// Determines if an incoming item can be 'dropped'.
        /// </summary>
        /// <param name="itemToDrop">Drag data.</param>
        /// <param name="copyItem">Copy Data.</param>
        /// <returns>True if the item can be dropped.</returns>
        public bool CanDrop(IDataObject itemToDrop, bool copyItem)
        {
            // Any incoming data is accepted here. The real checks happen in CanBeDropped, and
            // OnDrop ignores data of the wrong type.
            return true;
        }

        /// <summary>
        /// Called before the drag-drop operation starts to allow for a
        /// quick and dirty way to store temporary information in the actual drag-drop DataObject.
        /// </summary>
        /// <param name="dragData">The DataObject</param>
        public void OnDrag(IDataObject dragData)
        {
        }

        /// <summary>
        /// This virtual is invoked if the end user drops the item onto the control. Upon
        /// entry, this virtual will retrieve the item from the dropData object. The onus
        /// of adding the item to the View Models is on the implementer of this interface.
        /// Hence, the virtual must find the correct node in the View Model and add the item appropriately.
        /// </summary>
        /// <param name="dropData">The data included with the drop action.</param>
        /// <param name="copyItem">True to copy the item, false to move the item.</param>
        /// <param name="dragDropDataFormat">The string used in the IDataObject for getting a specific TreeViewItemViewModel.</param>
        public void OnDrop(IDataObject dropData, bool copyItem, string dragDropDataFormat)
        {
            // This yields null if the data is not a SensorTreeViewItemViewModel, and the DoDrop
            // methods then return without changing anything.
            var droppedSensorViewModel = dropData.GetData(dragDropDataFormat) as SensorTreeViewItemViewModel;

            if (copyItem)
            {
                DoDropCopy(droppedSensorViewModel, _treeViewItemViewModel);
            }
            else
            {
                DoDropMove(droppedSensorViewModel, _treeViewItemViewModel);
            }
        }

        /// <summary>
        /// Gets the transaction manager
        /// </summary>
        /// <param name="sensor">The sensor</param>
        /// <returns>The transaction manager</returns>
        private static ITransactionManager GetTransactionManager(ISensor sensor)
        {
            return ((Element)sensor).ElementServices.GetTransactionServices().TransactionManager;
        }

        private static ISensorCollection GetTargetSensorCollection(SensorTreeViewItemViewModel targetSensorViewModel,
            out int targetIndex)
        {
            var targetCollection = targetSensorViewModel.Sensor as ISensorCollection;
            // Index 0 applies when dropping directly onto a collection, so the dropped item
            // becomes its first child.
            targetIndex = 0;

            if (targetCollection != null) //drop directly into a collection
            {
                return targetCollection;
            }

            // When the target is a plain sensor, the drop goes into the parent collection at the
            // target's current index, so the dropped item lands before the target. This cast
            // assumes the target has a parent whose sensor is an ISensorCollection; a root-level
            // target that is not a collection would fail here.
            targetCollection = (ISensorCollection)((SensorTreeViewItemViewModel)targetSensorViewModel.Parent).Sensor;
            targetIndex = targetCollection.GetIndex(targetSensorViewModel.Sensor);
            return targetCollection;
        }

        private static bool CanBeDroppedMoveOrCopy(SensorTreeViewItemViewModel draggedSensorViewModel,
            SensorTreeViewItemViewModel targetSensorViewModel)
        {
            if ((draggedSensorViewModel == null) || (targetSensorViewModel == null))
            {
                return false;
            }

            // Only editable targets, the custom sensors, accept drops. Built-in items are added
            // with this flag false in AddSensorsToTree.
            if (!targetSensorViewModel.IsAddRemoveRenameAllowed)
            {
                return false;
            }

            // Dropping an item on itself is refused for both move and copy.
            if (Equals(draggedSensorViewModel.Sensor, targetSensorViewModel.Sensor))
            {
                return false;
            }

            return true;
        }

        private static bool CanBeDroppedMove(SensorTreeViewItemViewModel draggedSensorViewModel,
            SensorTreeViewItemViewModel targetSensorViewModel)
        {
            if (!CanBeDroppedMoveOrCopy(draggedSensorViewModel, targetSensorViewModel))
            {
                return false;
            }

            int targetIndex;
            var targetCollection = GetTargetSensorCollection(targetSensorViewModel, out targetIndex);
            if (targetCollection == null)
            {
                return false;
            }

            // A collection cannot be moved into itself. This case arises when the target is a
            // child of the dragged collection and the drop resolves to the parent.
            if (Equals(draggedSensorViewModel.Sensor, targetCollection))
            {
                return false;
            }

            var draggedParentCollection = (draggedSensorViewModel.Parent as SensorTreeViewItemViewModel)?.Sensor as ISensorCollection;
            // This rejects a move that would leave the sensor at the same index in the same
            // parent, so it does nothing and leaves no undo entry.
            if (draggedParentCollection != null && Equals(draggedParentCollection, targetCollection)
                && draggedParentCollection.GetIndex(draggedSensorViewModel.Sensor) == targetIndex)
            {
                //the sensor would be dropped at its current position
                return false;
            }
            var draggedSensorCollection = draggedSensorViewModel.Sensor as ISensorCollection;

            //the target collection should not be inside of the dragged collection
            return draggedSensorCollection == null || !draggedSensorCollection.Contains(targetCollection);
        }

        private static bool CanBeDroppedCopy(SensorTreeViewItemViewModel draggedSensorViewModel,
            SensorTreeViewItemViewModel targetSensorViewModel)
        {
            if (!CanBeDroppedMoveOrCopy(draggedSensorViewModel, targetSensorViewModel))
            {
                return false;
            }

            return true;
        }

        private static void DoDropMove(SensorTreeViewItemViewModel droppedSensorViewModel,
            SensorTreeViewItemViewModel targetSensorViewModel)
        {
            if ((droppedSensorViewModel == null) || (targetSensorViewModel == null))
            {
                return;
            }

            ISensorCollection sourceCollection = null;

            // A root item has no parent, so it is inserted without being removed from anywhere.
            if (droppedSensorViewModel.Parent != null) //root items have no parent collection
            {
                sourceCollection = (ISensorCollection)((SensorTreeViewItemViewModel)droppedSensorViewModel.Parent).Sensor;
            }
            int targetIndex;
            var targetCollection = GetTargetSensorCollection(targetSensorViewModel, out targetIndex);
            // The transaction manager comes from the target sensor, so the remove from the source
            // and the insert into the target are one undo step only when both sensors belong to
            // the same manager.
            var sensorTransactionManager = GetTransactionManager(targetSensorViewModel.Sensor);
            // Remove, rename and insert share one transaction, so a single undo restores the old
            // parent, position and name together.
            using (var transaction = sensorTransactionManager.BeginTransaction("Drag&Drop: Move Sensor", TransactionPurpose.User))
            {
                // The sensor is removed from its source collection before the unique name is
                // computed, so when source and target are the same collection its own name is not
                // counted as taken and it keeps that name. Removing first also means the sensor is
                // never in two collections at once inside the transaction.
                sourceCollection?.Remove(droppedSensorViewModel.Sensor);

                var nameToAssign = SourceModelHelper.GetUniqueName(targetCollection,
                    droppedSensorViewModel.Sensor.Name);
                droppedSensorViewModel.Sensor.Name = nameToAssign;

                // Because the remove above comes first, moving down within the same collection
                // puts the sensor one slot further down. Example: with A, B, C, dropping A on C
                // removes A (C is now at index 1) and inserts it at 2, giving B, C, A.
                targetCollection.Insert(targetIndex, droppedSensorViewModel.Sensor);
                targetSensorViewModel.IsExpanded = true;
                transaction.Commit();
            }
        }

        private static void DoDropCopy(SensorTreeViewItemViewModel droppedSensorViewModel,
            SensorTreeViewItemViewModel targetSensorViewModel)
        {
            if ((droppedSensorViewModel == null) || (targetSensorViewModel == null))
            {
                return;
            }

            // clone the dropped sensor
            var copySensor = (ISensor)droppedSensorViewModel.Sensor.Clone();

            // target or parents for the target
            int targetIndex;
            var targetCollection = GetTargetSensorCollection(targetSensorViewModel, out targetIndex);

            // unique name
            var copyName = SourceModelHelper.GetCopyName(copySensor);
            // The copy name is checked against the target collection only. A name that already
            // exists elsewhere is fine.
            var uniqueCopyName = SourceModelHelper.GetUniqueName(targetCollection, copyName);// check against uniqueness in the targetCollection

            var sensorTransactionManager = GetTransactionManager(targetSensorViewModel.Sensor);

            using (var transaction = sensorTransactionManager.BeginTransaction("Drag&Drop: Copy Sensor", TransactionPurpose.User))
            {
                copySensor.Name = uniqueCopyName;
                targetCollection.Insert(targetIndex, copySensor);
                targetSensorViewModel.IsExpanded = true;
                transaction.Commit();
            }
        }
    }
}
