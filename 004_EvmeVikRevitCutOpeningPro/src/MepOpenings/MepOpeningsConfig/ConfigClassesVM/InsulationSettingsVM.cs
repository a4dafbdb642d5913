/*
 * Holds the insulation settings for each category as one XML-serializable view model, with one
 * insulation collection each for ducts, pipes, cable trays, conduits and beams. A cut element pair
 * is routed by its category to one of these collections. That collection then picks the insulation
 * entry that fits the element, and callers get back the offset/join interference settings of that
 * entry. Both lookups swallow exceptions and return null when no collection or entry applies, so
 * callers must handle null.
 */
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Revit.WPFStyles.Base;
using Autodesk.Revit.DB;
using System.Xml.Serialization;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM
{
   [XmlType("InsulationSettings")]
   public class InsulationSettingsVM : BindableBase
   {
      /// <summary>
      /// Excluded from XML, so it is never saved and starts as false after loading; SetProperty
      /// raises change notification for the UI.
      /// </summary>
      private bool _showNotificationCircle;
      [XmlIgnore]
      public bool ShowNotificationCircle
      {
         get => _showNotificationCircle;
         set
         {
            SetProperty(ref _showNotificationCircle, value);
         }
      }

      /// <summary>
      /// Each collection starts non-null, so the getters below can be read before any XML is
      /// loaded.
      /// </summary>
      private InsulationsCollectionDuctsVM _ductsInsulations = new InsulationsCollectionDuctsVM();
      private InsulationsCollectionPipesVM _pipesInsulations = new InsulationsCollectionPipesVM();
      private InsulationsCollectionCableTraysVM _cableTraysInsulations = new InsulationsCollectionCableTraysVM();
      private InsulationsCollectionConduitsVM _conduitsInsulations = new InsulationsCollectionConduitsVM();
      private InsulationsCollectionConduitsVM _beamsInsulations = new InsulationsCollectionConduitsVM();


      [XmlElement("DuctsInsulations")]
      public InsulationsCollectionDuctsVM DuctsInsulations
      {
         get => _ductsInsulations;
         set
         {
            SetProperty(ref _ductsInsulations, value);

         }
      }


      [XmlElement("PipesInsulations")]
      public InsulationsCollectionPipesVM PipesInsulations
      {
         get => _pipesInsulations;
         set
         {
            SetProperty(ref _pipesInsulations, value);
         }
      }


      [XmlElement("CableTraysInsulations")]
      public InsulationsCollectionCableTraysVM CableTraysInsulations
      {
         get => _cableTraysInsulations;
         set
         {
            SetProperty(ref _cableTraysInsulations, value);
         }
      }

      [XmlElement("ConduitsInsulations")]
      public InsulationsCollectionConduitsVM ConduitsInsulations
      {
         get => _conduitsInsulations;
         set
         {
            SetProperty(ref _conduitsInsulations, value);
         }
      }




      [XmlElement("BeamsInsulations")]
      public InsulationsCollectionConduitsVM BeamsInsulations
      {
         get
         {
            // When the beams collection is read while empty, it gets a single zero-thickness row,
            // so any reader (including the XML serializer) sees at least that default entry.
            if (_beamsInsulations.Insulations.Count == 0)
            {
               _beamsInsulations.Insulations.Add(new InsulationConduitVM(0.0));
            }
            return _beamsInsulations;
         }
         set
         {
            SetProperty(ref _beamsInsulations, value);
         }
      }




      #region Методы


      /// <summary>
      /// Returns the offset/join settings for the insulation entry that fits the element, or null
      /// if the category is unmapped, no entry qualifies, or any step throws.
      /// </summary>
      internal OffsetJoinInterferenceSettingsVM GetOffsetJoinInterferenceSettings(ElementPair cutElement)
      {

         OffsetJoinInterferenceSettingsVM offsetJoitInterferenceSettings = null;
         try
         {
            var elementInsulations = GetInsulationSettings(cutElement);

            if (elementInsulations != null)
            {
               // The enum's default value is passed as the action, so the lookup follows whatever
               // path that value selects in the collection.
               var insWithOffsetSettings = elementInsulations.GetApropriateInsulation(cutElement, default(Global.PerformAction));
               if (insWithOffsetSettings != null)
               {
                  // Stamps the cutting element's category onto the chosen insulation object
                  // itself, so the shared settings entry keeps the category of the most recent
                  // lookup.
                  insWithOffsetSettings.ElementCat = cutElement.CuttingElement.ElementCategory;
                  offsetJoitInterferenceSettings = insWithOffsetSettings.OffsetJoinInterferenceSettings;

               }

            }

         }
         catch
         {

         }

         return offsetJoitInterferenceSettings;
      }


      /// <summary>
      /// Maps the cutting element's category to one of the five collections; unmapped categories
      /// return null, and a null pair or element throws inside the try and also yields null.
      /// </summary>
      internal IInsulationsCollection GetInsulationSettings(ElementPair elementPair)
      {
         IInsulationsCollection insulationObj = null;
         try
         {
            switch (elementPair.CuttingElement.ElementCategory)
            {
               case ElementCategory.RectangularDuct:
               case ElementCategory.RoundDuct:
               case ElementCategory.OvalDuct:
                  insulationObj = DuctsInsulations;

                  break;
               case ElementCategory.PipesFireProtection:
               case ElementCategory.PipesPlumbing:
               case ElementCategory.PipesSanitary:
               case ElementCategory.PipesHydronic:
               case ElementCategory.PipesOther:
                  insulationObj = PipesInsulations;
                  break;

               case ElementCategory.Conduits:
                  insulationObj = ConduitsInsulations;
                  break;

               case ElementCategory.CableTrays:
                  insulationObj = CableTraysInsulations;
                  break;
               // Goes through the property getter, so a lookup for a beam also seeds the zero row
               // when the beams collection is empty.
               case ElementCategory.Beams:
                  insulationObj = BeamsInsulations;
                  break;

               default:
                  insulationObj = null;
                  break;
            }
         }
         catch
         {

         }

         return insulationObj;
      } 

      #endregion


   }
}
