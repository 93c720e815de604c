/*
 * Builds the command-based property editor for a sensor by filling a series of sections, each
 * opened through SensorEditControlCommandContentHelper, with shell commands and the visual
 * factories that display them. For each section, property symbols are filtered by their part and
 * looked up by value type in two static tables. String properties become read-only text boxes
 * whose CanExecute handler writes the current value into the parameter. The enum types become
 * combo box groups with one checkable sub-command per localized value. Values are read from the
 * sensor library's template for the sensor, except for sensor collections, which only show their
 * name. The library is resolved once from the sensor element's composition host, and the three
 * AreThere flags raise change notifications recording which sections received content.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;
using NationalInstruments.Composition;
using NationalInstruments.Controls.Shell;
using NationalInstruments.Core;
using NationalInstruments.Design;
using NationalInstruments.DynamicProperties;
using NationalInstruments.Restricted.SensorLibrary.Shell;
using NationalInstruments.Restricted.SensorLibrary.SourceModel;
using NationalInstruments.Shell;
using NationalInstruments.SensorLibrary.SourceModel;
using NationalInstruments.SourceModel;

namespace NationalInstruments.Restricted.SensorLibrary.ViewModel
{
    internal sealed class SensorEditControlViewModel : ElementViewModel
    {
        #region Member Variables

        /// <summary>
        /// Keyed by a symbol's exact PropertySymbol.ValueType. A symbol whose type is not listed
        /// gets no visual factory, so CreateCommandPartContent skips it. The combo box layout
        /// registered for the enum types is later cast to ICommandVisualLayoutFactory when a group
        /// is created.
        /// </summary>
        private static readonly Dictionary<Type, VisualFactoryCreator> _typeVisualFactoryMap = new Dictionary<Type, VisualFactoryCreator>
            {
                { typeof (String), NewTextBoxFactory },
                { typeof (SensorType), NewComboBoxLayoutFactory },
                { typeof (SensorSubType), NewComboBoxLayoutFactory }
            };

        /// <summary>
        /// Must stay in step with _typeVisualFactoryMap, because a symbol gets UI only when its
        /// value type appears in both maps.
        /// </summary>
        private static readonly Dictionary<Type, CommandCreator> _typeCommandMap = new Dictionary<Type, CommandCreator>
            {
                { typeof (String), NewStringCommand },
                { typeof (SensorType), NewEnumCommand },
                { typeof (SensorSubType), NewEnumCommand }
            };

        /// <summary>
        /// Cache filled on the first read of the SensorLibrary property.
        /// </summary>
        private ISensorLibrary _sensorLibrary;

        /// <summary>
        /// These three flags are assigned from CreateCommandPartContent results in
        /// CreateCommandContent.
        /// </summary>
        private bool _areTherePhysicalProperties;
        private bool _areThereMiscellaneousProperties;
        private bool _areThereScalingProperties;

        #endregion

        #region Construction And Finalization

        /// <summary>
        /// The sensor is cast to Element for the base constructor, so a sensor that is not an
        /// Element throws InvalidCastException here.
        /// </summary>
        internal SensorEditControlViewModel(DocumentEditSite documentEditSite, ISensor sensor)
            : base((Element)sensor)
        {
            // Every invocation creates a new SensorEditControl bound to this view model and the
            // given edit site.
            CreateViewHandler = () =>
            {
                return new SensorEditControl
                    {
                        DocumentEditSite = documentEditSite,
                        DataContext = this
                    };
            };

        }

        #endregion

        #region Public Properties

        /// <summary>
        /// True when the physical section received any command, including the placeholder message;
        /// false for sensor collections.
        /// </summary>
        public bool AreTherePhysicalProperties
        {
            get { return _areTherePhysicalProperties; }
            set
            {
                _areTherePhysicalProperties = value;
                NotifyPropertyChanged("AreTherePhysicalProperties");
            }
        }

        public bool AreThereMiscellaneousProperties
        {
            get { return _areThereMiscellaneousProperties; }
            set
            {
                _areThereMiscellaneousProperties = value;
                NotifyPropertyChanged("AreThereMiscellaneousProperties");
            }
        }

        public bool AreThereScalingProperties
        {
            get { return _areThereScalingProperties; }
            set
            {
                _areThereScalingProperties = value;
                NotifyPropertyChanged("AreThereScalingProperties");
            }
        }
        #endregion

        #region Public Methods

        /// <summary>
        /// Commands are added inside each helper's using block. Disposing the object the helper
        /// returns ends that section's scope, so each part's content must be created within its
        /// block.
        /// </summary>
        public override void CreateCommandContent(ICommandPresentationContext context)
        {
            using (SensorEditControlCommandContentHelper.AddBasePropertiesContent(context))
            {
                // The two-argument overload is used here, so sensor collections still reach
                // GetRelevantSymbols and get their name symbol. The result is not stored in any
                // flag.
                CreateCommandPartContent(context, "PART_BaseProperties");
            }

            using (SensorEditControlCommandContentHelper.AddJsonRepresentationContent(context))
            {
                // Null for sensor collections, leaving the JSON section empty for them.
                ICommandEx displayJsonCommand = GetCommandInOrderToDisplayJsonRepresentation(SensorLibrary, Sensor);
                if (displayJsonCommand != null)
                {
                    // A tall read-only box, 400 by 200, with its label above the text, sized for
                    // multi-line JSON.
                    var parametersFactory = new TextBoxFactory
                    {
                        Height = 200,
                        LabelOrientation = Orientation.Vertical,
                        IsReadOnly = true,
                        Width = 400
                    };
                    context.Add(displayJsonCommand, parametersFactory);
                }
            }

            using (SensorEditControlCommandContentHelper.AddPhysicalPropertiesContent(context))
            {
                AreTherePhysicalProperties = CreateCommandPartContent(context, "PART_PhysicalProperties", "The Physical Properties are not implemented yet.");
            }

            using (SensorEditControlCommandContentHelper.AddMiscellaneousPropertiesContent(context))
            {
                AreThereMiscellaneousProperties = CreateCommandPartContent(context, "PART_MiscellaneousProperties", "The Miscellaneous Properties are not implemented yet.");
            }

            using (SensorEditControlCommandContentHelper.AddScalingPropertiesContent(context))
            {
                // The flag is first reset to false and then assigned the result, and each
                // assignment raises its own change notification.
                AreThereScalingProperties = false;
                AreThereScalingProperties = CreateCommandPartContent(context, "PART_ScalingProperties", "The Scaling Properties are not implemented yet.");
            }

            using (SensorEditControlCommandContentHelper.AddButtonsAreaContent(context))
            {
                // Do nothing.
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The Element given to the base constructor is the sensor itself, so this cast cannot fail
        /// after construction succeeds.
        /// </summary>
        private ISensor Sensor
        {
            get { return (ISensor)Element; }
        }

        /// <summary>
        /// Resolved lazily from the sensor element's Host through GetSharedExportedValue, then
        /// reused for the lifetime of this view model.
        /// </summary>
        private ISensorLibrary SensorLibrary
        {
            get
            {
                if (_sensorLibrary == null)
                {
                    var compositionHost = ((Element)Sensor).Host;
                    _sensorLibrary = compositionHost.GetSharedExportedValue<ISensorLibrary>();
                }
                return _sensorLibrary;
            }
        }

        /// <summary>
        /// A collection's properties are read from the collection itself. For any other sensor,
        /// they are read from the template the library returns for it.
        /// </summary>
        private static Element GetElement(ISensorLibrary sensorLibrary, ISensor sensor)
        {
            if (sensor is ISensorCollection)
            {
                return (Element)sensor;
            }
            else
            {
                return (Element)sensorLibrary.GetTemplateForSensor(sensor);
            }
        }

        /// <summary>
        /// For collections the part is ignored and every part gets just the name symbol. Because
        /// the three-argument overload returns early for collections, only the base properties
        /// section actually shows it.
        /// </summary>
        private static IEnumerable<ISensorPropertySymbol> GetRelevantSymbols(String part, ISensorLibrary sensorLibrary, ISensor sensor)
        {
            if (sensor is ISensorCollection)
            {
                return new ISensorPropertySymbol[] { SensorPropertySymbols.NameSymbol };
            }
            // A deferred Where query, evaluated when CreateCommandPartContent enumerates it.
            return SensorPropertySymbols.SensorPropertySymbolCollection.Where(s => s.Part == part);
        }

        private static ICommandVisualFactory TryCreateVisualFactory(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol)
        {
            VisualFactoryCreator visualFactoryCreator;
            // The lookup uses exact type equality, so derived or nullable types are not matched.
            if (_typeVisualFactoryMap.TryGetValue(sensorPropertySymbol.PropertySymbol.ValueType, out visualFactoryCreator))
            {
                return visualFactoryCreator(sensorLibrary, sensor, sensorPropertySymbol);
            }
            return null;
        }

        /// <summary>
        /// subCommands stays null unless the chosen creator sets it.
        /// </summary>
        private static ICommandEx TryCreateCommand(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol, out IEnumerable<ICommandEx> subCommands)
        {
            subCommands = null;
            CommandCreator commandCreator;
            if (_typeCommandMap.TryGetValue(sensorPropertySymbol.PropertySymbol.ValueType, out commandCreator))
            {
                return commandCreator(sensorLibrary, sensor, sensorPropertySymbol, out subCommands);
            }
            return null;
        }

        /// <summary>
        /// The visual factory is tried first. If the type has none, no command is created, and the
        /// method returns false with commandEx and subCommands left null.
        /// </summary>
        private static bool TryCreateCommandAndVisualFactory(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol, out ICommandEx commandEx, out IEnumerable<ICommandEx> subCommands, out ICommandVisualFactory commandVisualFactory)
        {
            commandEx = null;
            subCommands = null;
            commandVisualFactory = TryCreateVisualFactory(sensorLibrary, sensor, sensorPropertySymbol);
            if (commandVisualFactory == null)
            {
                return false;
            }
            commandEx = TryCreateCommand(sensorLibrary, sensor, sensorPropertySymbol, out subCommands);
            if (commandEx == null)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// The Execute handler is a no-op. The CanExecute handler is the means by which the current
        /// template's JSON text is pushed into the command parameter each time the handler runs.
        /// </summary>
        private static ICommandEx GetCommandInOrderToDisplayJsonRepresentation(ISensorLibrary sensorLibrary, ISensor sensor)
        {
            if (sensor is ISensorCollection)
            {
                return null;
            }

            ShellRelayCommand.CanExecuteHandler canExecuteHandler =
                delegate(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
                {
                    string text = (sensorLibrary.GetTemplateForSensor(sensor) as SensorTemplate).ToJsonString();
                    TextCommandParameter.SetText(parameter, text);
                    return true;
                };

            return new ShellRelayCommand(ShellDocumentCommandHelpers.HandleNoop, canExecuteHandler)
            {
                LabelTitle = "JSON Representation"
            };
        }

        /// <summary>
        /// Read-only, so this editor only displays string values and never changes them.
        /// </summary>
        private static ICommandVisualFactory NewTextBoxFactory(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol)
        {
            return new TextBoxFactory
            {
                IsReadOnly = true
            };
        }

        private static ICommandVisualFactory NewComboBoxLayoutFactory(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol)
        {
            return new ComboBoxLayoutFactory();
        }

        /// <summary>
        /// Leaving subCommands null makes CreateCommandPartContent add this as a single item rather
        /// than a group.
        /// </summary>
        private static ICommandEx NewStringCommand(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol, out IEnumerable<ICommandEx> subCommands)
        {
            subCommands = null;
            ShellRelayCommand.CanExecuteHandler canExecuteHandler =
                delegate(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
                {
                    // The value is re-read on every CanExecute call, so the text reflects the
                    // element's current property value rather than a snapshot.
                    string text = (String)GetElement(sensorLibrary, sensor).GetPropertyValue(sensorPropertySymbol.PropertySymbol);
                    TextCommandParameter.SetText(parameter, text);
                    return true;
                };
            return new ShellRelayCommand(ShellDocumentCommandHelpers.HandleNoop, canExecuteHandler)
            {
                LabelTitle = sensorPropertySymbol.PropertySymbol.DisplayName
            };
        }

        /// <summary>
        /// Produces a parent command labelled with the property's display name, plus one
        /// sub-command per localized enum value. Both the parent and the sub-command CanExecute
        /// handlers always return false.
        /// </summary>
        private static ICommandEx NewEnumCommand(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol, out IEnumerable<ICommandEx> subCommands)
        {
            subCommands = null;
            ShellRelayCommand.CanExecuteHandler canExecuteHandler =
                delegate(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
                {
                    return false;
                };
            var parentCommand = new ShellRelayCommand(ShellDocumentCommandHelpers.HandleNoop, canExecuteHandler)
            {
                LabelTitle = sensorPropertySymbol.PropertySymbol.DisplayName
            };
            var localizedValueStringPairs = LocalizedEnums.GetLocalizedValueStringPairs(sensorPropertySymbol.PropertySymbol.ValueType);
            // With no localized values, the method returns null, so TryCreateCommand fails and the
            // symbol gets no UI at all.
            if (!localizedValueStringPairs.Any())
            {
                return null;
            }
            var subCommandsList = new List<ICommandEx>();
            foreach (var pair in localizedValueStringPairs)
            {
                ShellRelayCommand.CanExecuteHandler subCanExecuteHandler =
                delegate (ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
                {
                    // Each sub-command's parameter holds its enum key. IsChecked becomes true only
                    // when that key equals the current property value. For example, if the
                    // property holds the second listed value, only the second item is checked.
                    dynamic parameterValue = parameter.Parameter;
                    object realValue = GetElement(sensorLibrary, sensor).GetPropertyValue(sensorPropertySymbol.PropertySymbol);
                    ((ICheckableCommandParameter)parameter).IsChecked = Equals(parameterValue, realValue);
                    return false;
                };
                var subCommand = new ShellRelayCommand(ShellDocumentCommandHelpers.HandleNoop, subCanExecuteHandler)
                {
                    LabelTitle = pair.Value
                };

                // Declaring the key as dynamic makes the SetParameter call bind at run time to the
                // key's actual enum type.
                dynamic parameterKey = pair.Key;
                // SetParameter returns the object that carries the parameter, and that object, not
                // subCommand, is what is added to the list.
                var target = ShellCommandInstanceExtensions.SetParameter(subCommand, parameterKey);
                subCommandsList.Add(target);
            }
            subCommands = subCommandsList;
            return parentCommand; // be careful: Do not return in-place return result, because SetParameter has been executed, use the intermediate variable.
        }

        /// <summary>
        /// Returns true once any command or group has been added. A result with sub-commands
        /// becomes a group whose children are combo box items; otherwise, the command is added
        /// alone.
        /// </summary>
        private bool CreateCommandPartContent(ICommandPresentationContext context, String part)
        {
            bool areThereSuperParts = false;

            var relevantSymbols = GetRelevantSymbols(part, SensorLibrary, Sensor);
            foreach (var symbol in relevantSymbols)
            {
                ICommandEx commandEx;
                IEnumerable<ICommandEx> subCommands;
                ICommandVisualFactory commandVisualFactory;
                if (TryCreateCommandAndVisualFactory(SensorLibrary, Sensor, symbol, out commandEx, out subCommands, out commandVisualFactory))
                {
                    if (subCommands == null)
                    {
                        context.Add(commandEx, commandVisualFactory);
                        areThereSuperParts = true;
                    }
                    else
                    {
                        // This cast holds because sub-commands come only from NewEnumCommand,
                        // whose types map to ComboBoxLayoutFactory.
                        using (context.AddGroup(commandEx, (ICommandVisualLayoutFactory)commandVisualFactory))
                        {
                            areThereSuperParts = true;
                            foreach (var subCommand in subCommands)
                            {
                                // Each sub-command, already carrying its enum key, is shown as one
                                // item of the combo box.
                                context.Add(subCommand, new ComboBoxItemFactory());
                            }
                        }
                    }
                }
            }
            return areThereSuperParts;
        }

        /// <summary>
        /// Collections get nothing and false. Otherwise, if the part produced no content, a 200 by
        /// 40 read-only box showing the message is added and true is returned. As a result, a
        /// section's AreThere flag is also true when only this placeholder appears.
        /// </summary>
        private bool CreateCommandPartContent(ICommandPresentationContext context, String part, String message)
        {
            if (Sensor is ISensorCollection)
            {
                return false;
            }
            bool result = CreateCommandPartContent(context, part);
            if (result)
            {
                return result;
            }
            ShellRelayCommand.CanExecuteHandler canExecuteHandler =
                delegate(ICommandParameter parameter, ICompositionHost host, DocumentEditSite site)
                {
                    TextCommandParameter.SetText(parameter, message);
                    return true;
                };
            ICommandEx commandEx = new ShellRelayCommand(ShellDocumentCommandHelpers.HandleNoop, canExecuteHandler);
            ICommandVisualFactory commandVisualFactory = new TextBoxFactory
            {
                IsReadOnly = true,
                Height = 40,
                LabelOrientation = Orientation.Vertical,
                Width = 200
            };
            context.Add(commandEx, commandVisualFactory);
            return true;
        }
        #endregion

        #region Delegates
        /// <summary>
        /// Signature shared by the entries of _typeVisualFactoryMap; the sensor arguments are
        /// passed through but unused by both current factories.
        /// </summary>
        private delegate ICommandVisualFactory VisualFactoryCreator(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol);

        /// <summary>
        /// Signature shared by the entries of _typeCommandMap; subCommands must be assigned on
        /// every path, null when the command has no children.
        /// </summary>
        private delegate ICommandEx CommandCreator(ISensorLibrary sensorLibrary, ISensor sensor, ISensorPropertySymbol sensorPropertySymbol, out IEnumerable<ICommandEx> subCommands);
        #endregion
    }
}
