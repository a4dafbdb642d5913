/*
 * Keeps the list of pipe insulation thickness rows shown in the settings table, sorted by
 * thickness, with a zero-thickness row kept as the fixed default. The UI changes the list through
 * lazily created commands. Each edit copies the rows to a list, changes the list, and assigns it
 * back as a new collection through the Insulations setter, which moves the item-change
 * subscription to the new collection. When any row's thickness is edited, the handler re-sorts the
 * rows. GetApropriateInsulation picks the row with the smallest thickness that is not below the
 * element's insulation. For a double opening with no such row, it adds a row for that thickness.
 */
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.WPFStyles.Base;
using EvmeVik.Revit.WPFStyles.ObservableCollections;
using EvmeVik.Utilities;
using Autodesk.Revit.DB;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Input;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
   [XmlType("InsulationPipesItems")]
   public class InsulationsCollectionPipesVM : BindableBase, IInsulationsCollection
   {
      /// <summary>
      /// Setting this raises no change notification, unlike the flag on the settings object.
      /// </summary>
      private bool _showNotificationCircle;

      [XmlIgnore]
      public bool ShowNotificationCircle
      {
         get { return _showNotificationCircle; }
         set { _showNotificationCircle = value; }
      }


      private ObservableCollectionWithItemChangeEvent<InsulationPipeVM> _insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>();


      /// <summary>
      /// The setter unsubscribes from the old collection before subscribing to the new one, so
      /// edits in a replaced collection no longer re-sort this object, and a row never has two
      /// handlers attached.
      /// </summary>
      public ObservableCollectionWithItemChangeEvent<InsulationPipeVM> Insulations
      {
         get { return _insulations; }
         set
         {
            if (_insulations != null)
            {
               _insulations.ItemPropertyChanged -= Insulations_ItemPropertyChanged;
            }
            SetProperty(ref _insulations, value);
            if (_insulations != null)
            {
               _insulations.ItemPropertyChanged += Insulations_ItemPropertyChanged;
            }
         }
      }

      /// <summary>
      /// Reacts only to changes of a row's Insulation. The rows are re-sorted ascending with a
      /// stable OrderBy, and a new collection is assigned. For example, editing rows 0, 0.1, 0.2 so
      /// the middle becomes 0.3 gives 0, 0.2, 0.3.
      /// </summary>
      private void Insulations_ItemPropertyChanged(object sender, PropertyChangedEventArgs e)
      {
         if (e != null && !string.IsNullOrWhiteSpace(e.PropertyName) && e.PropertyName == nameof(InsulationPipeVM.Insulation))
         {
            if (Insulations == null)
            {
               Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>();
            }

            var list = Insulations.ToList();

            if (list.Count > 0)
            {
               // Assigning a new collection raises change notification for Insulations and moves
               // the handler, so later edits of the reordered rows are still tracked.
               list = list.OrderBy(x => x.Insulation).ToList();
               Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(list);
            }
         }

      }

      [XmlIgnore]
      public bool IsEnabled
      {
         get
         {
            // With one or fewer rows, IsEnabled is false.
            if (_insulations.Count <= 1)//берем 1 а не 0, потому что при создании нового семейства, в списке будет еле как минимум 1 элемент
            {
               return false;
            }

            return true;
         }
      }


      public InsulationsCollectionPipesVM()
      {
         _insulations.ItemPropertyChanged += Insulations_ItemPropertyChanged;
      }


      #region Команды

      /// <summary>
      /// Created on first read. The command parameter is cast to Document, so any other parameter
      /// gives null and AddNewItem then throws inside its try, adding nothing.
      /// </summary>
      [XmlIgnore]
      public ICommand New
      {
         get
         {
            if (_new == null)
            {
               _new = new RelayCommandWithRS(param => AddNewItem(param as Document));
            }
            return _new;
         }
         set
         {
            _new = value;

         }
      }

      [XmlIgnore]
      public ICommand Delete
      {
         get
         {
            if (_delete == null)
            {
               // Delete, Duplicate, MoveDown and MoveUp share a can-execute test: some row must be
               // selected and have a non-zero thickness.
               _delete = new RelayCommandWithRS(param => RemoveItem(),
                  param => IsAnySelectedAndNotZero(param));
            }
            return _delete;
         }
         set
         {
            _delete = value;

         }
      }


      [XmlIgnore]
      public ICommand Duplicate
      {
         get
         {
            if (_duplicate == null)
            {
               _duplicate = new RelayCommandWithRS(param => DuplicateItem(),
                  param => IsAnySelectedAndNotZero(param));
            }
            return _duplicate;
         }
         set
         {
            _duplicate = value;

         }
      }

      [XmlIgnore]
      public ICommand MoveDown
      {
         get
         {
            if (_moveDown == null)
            {
               _moveDown = new RelayCommandWithRS(param => MoveItemDown(),
                  param => IsAnySelectedAndNotZero(param));
            }
            return _moveDown;
         }
         set
         {
            _moveDown = value;

         }
      }

      [XmlIgnore]
      public ICommand MoveUp
      {
         get
         {
            if (_moveUp == null)
            {
               _moveUp = new RelayCommandWithRS(param => MoveItemUp(),
                  param => IsAnySelectedAndNotZero(param));
            }
            return _moveUp;
         }
         set
         {
            _moveUp = value;

         }
      }


      [XmlIgnore]
      private ICommand _new;
      [XmlIgnore]
      private ICommand _duplicate;
      [XmlIgnore]
      private ICommand _delete;
      [XmlIgnore]
      private ICommand _moveDown;
      [XmlIgnore]
      private ICommand _moveUp; 

      #endregion

      #region Методы

      /// <summary>
      /// The new row's thickness is the current maximum plus a step chosen by the document's
      /// display unit system (metric or imperial constant). With rows 0 and 0.1 it becomes 0.1 plus
      /// that step; with no rows it is 0.
      /// </summary>
      public void AddNewItem(Document doc)
      {

         try
         {
            if (Insulations == null)
            {
               Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>();
            }

            var unit = doc.DisplayUnitSystem;

            var list = Insulations.ToList();
            var newItem = new InsulationPipeVM();
            double maxDepth = 0;
            if (list.Count > 0)
            {
               maxDepth = list.Max(x => x.Insulation);
               newItem.Insulation = maxDepth + (unit == DisplayUnit.METRIC ? GlobalParametersOpenings.AdditionToInsulationM : GlobalParametersOpenings.AdditionToInsulationI);
            }
            else
            {
               newItem.Insulation = 0;
            }


            list.Add(newItem);


            // The collection is replaced rather than added to, so the setter raises change
            // notification and attaches the item handler to the new instance.
            Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(list);
         }
         catch
         {

         }
      }


      public void RemoveItem()
      {

         try
         {
            if (Insulations != null && Insulations.Count > 0)
            {
               var list = Insulations.ToList();
               // Removes every selected row except zero-thickness ones, so the default row
               // survives even when it is selected. Selecting rows 0 and 0.2 removes only 0.2.
               list.RemoveAll(x => x.IsSelected && !DoubleUtilities.IsDoublesEqual(x.Insulation, 0.0));
               Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(list);
            }
         }
         catch
         {

         }

      }


      /// <summary>
      /// Inserts a copy of the first selected row right after it; only its thickness is copied,
      /// through the single-value constructor. At the end of the list the copy is appended, which
      /// gives the same position.
      /// </summary>
      private void DuplicateItem()
      {
         try
         {
            var list = Insulations.ToList();

            var item = list.FirstOrDefault(x => x.IsSelected);

            if (item != null)
            {
               var newIndex = list.IndexOf(item);
               var dupItem = new InsulationPipeVM(item.Insulation);


               if (newIndex + 1 == list.Count)
               {
                  list.Add(dupItem);
               }
               else
               {
                  newIndex++;
                  list.Insert(newIndex, dupItem);
               }

               Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(list);
            }
         }
         catch
         {

         }
      }


      /// <summary>
      /// Swaps the first selected row with the next one; the last row stays in place.
      /// </summary>
      private void MoveItemDown()
      {

         try
         {
            if (Insulations != null && Insulations.Count > 0)
            {
               var list = Insulations.ToList();

               var itemToMove = list.FirstOrDefault(x => x.IsSelected);
               if (itemToMove != null)
               {
                  var indexOfItemToMove = list.IndexOf(itemToMove);
                  var indexOfItemToMoveTo = indexOfItemToMove + 1;
                  if (indexOfItemToMoveTo < list.Count)
                  {
                     var tempItem = list[indexOfItemToMoveTo];
                     list[indexOfItemToMoveTo] = list[indexOfItemToMove];
                     list[indexOfItemToMove] = tempItem;
                     Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(list);

                  }

               }
            }
         }
         catch
         {

         }
      }


      private void MoveItemUp()
      {
         try
         {
            if (Insulations != null && Insulations.Count > 0)
            {
               var list = Insulations.ToList();

               var itemToMove = list.FirstOrDefault(x => x.IsSelected);
               if (itemToMove != null)
               {
                  var indexOfItemToMove = list.IndexOf(itemToMove);
                  var indexOfItemToMoveTo = indexOfItemToMove - 1;
                  // The move target index must be at least 1, so a row at index 1 cannot move up
                  // and index 0 is never replaced.
                  if (indexOfItemToMoveTo >= 1)//мы не можем отменить поле толщины изоляции по умолчанию, поэтому, таким образом, мы не позволяем его перемещать
                  {
                     var tempItem = list[indexOfItemToMoveTo];
                     list[indexOfItemToMoveTo] = list[indexOfItemToMove];
                     list[indexOfItemToMove] = tempItem;
                     Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(list);

                  }

               }
            }
         }
         catch
         {

         }
      }


      /// <summary>
      /// The command parameter is ignored. A null collection throws inside the try, and the method
      /// returns false.
      /// </summary>
      public bool IsAnySelectedAndNotZero(object command)
      {
         try
         {
            return Insulations.Any(x => !DoubleUtilities.IsDoublesEqual(x.Insulation, 0.0) && x.IsSelected);
         }
         catch
         {

         }
         return false;
      } 
      #endregion


      /// <summary>
      /// Keeps each non-null row whose thickness is equal to or greater than the element's
      /// insulation thickness, within the double tolerance, then picks the one with the least
      /// excess. On equal excess, the later row wins. With rows 0, 0.15 and 0.3 and an element
      /// thickness of 0.1, the candidates are 0.15 and 0.3, and 0.15 is returned.
      /// </summary>
      public IInsulation GetApropriateInsulation(ElementPair cutElement, Global.PerformAction action)
      {
         InsulationPipeVM insulationValue = null;
         try
         {

            var insTh = cutElement.CuttingElement.InsulationThickness;

            var list = new List<InsulationPipeVM>();

            foreach (var item in _insulations)
            {
               if (action == Global.PerformAction.DoubleOpening)
               {
                  if (item != null)
                  {
                     if ((item.Insulation - insTh > 0 || DoubleUtilities.IsDoublesEqual(item.Insulation - insTh, 0.0)))
                     {
                        list.Add(item);
                     }
                  }
               }
               else
               {
                  if (item != null)
                  {
                     if (item.Insulation - insTh > 0 || DoubleUtilities.IsDoublesEqual(item.Insulation - insTh, 0.0))
                     {
                        list.Add(item);

                     }
                  }
               }

            }

            if (list.Count > 0)
            {
               insulationValue = list.Aggregate((x, y) => (x.Insulation - insTh) < (y.Insulation - insTh) ? x : y);

            }
            else if (action == Global.PerformAction.DoubleOpening)
            {
               if (_insulations == null)
               {
                  _insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>();
               }

               //мы не можем совпадать с предыдущими или следующими перекрывающими, поэтому мы тут проверяем это
               if (!_insulations.Any(x => DoubleUtilities.IsDoublesEqual(x.Insulation, insTh)))
               {
                  var last = _insulations.ToList();
                  last.Add(new InsulationPipeVM(insTh, action == Global.PerformAction.DoubleOpening));
                  last = last.OrderBy(x => x.Insulation).ToList();
                  Insulations = new ObservableCollectionWithItemChangeEvent<InsulationPipeVM>(last);
               }
            }
         }
         catch
         {

         }

         return insulationValue;
      }

      /// <summary>
      /// Asks each row to adjust its own settings. Any exception stops the loop and is swallowed.
      /// </summary>
      public void CorrectSettingsIfNeeded()
      {
         try
         {

            if (Insulations != null && Insulations.Count > 0)
            {
               foreach (var ins in Insulations)
               {
                  ins.CorrectSettingsIfNeeded();
               }
            }
         }
         catch (Exception)
         {
         }
      }


   }
}
