/*
 * Compares the opening pairs stored in the Revit project with pairs read from an XML file, and
 * prepares both sets for change analysis. ExtractExistingPairsFromDocument loads the stored pairs
 * into InsertedPairs. FilterReadPairsByAlreadyInsertedForXMLRead then splits ReadPairs: pairs that
 * match a project pair move to ReadPairsAlreadyInProject and take that pair's identity, while
 * ReadPairs keeps the rest. AnalyzeReadPairsFromXML turns whatever is in ReadPairs into host and
 * cutting element infos, and DefineElementChanges gives each pair a state from its detected
 * changes. Every step shares these lists and the CoBimCoreManager passed to the constructor.
 */
using System;
using Ac.ProgressBar;
using System.Collections.Generic;
using System.Linq;
using EvmeVik.Common.ValueProviders.Interfaces;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using EvmeVik.Common.Excecutors.AppDomainBasedStatic;
using EvmeVik.ElementExtentions;
using EvmeVik.Repository.Data.Factory.Interfaces;
using EvmeVik.Revit.CutOpeningPro.Enums;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.ChangesDetection.Provider.MainChangeProviders;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.MepOpeningsConfig.ConfigClassesVM;
using EvmeVik.Revit.CutOpeningPro.Models.Collections;
using EvmeVik.Revit.CutOpeningPro.Models.Pair;
using EvmeVik.Utilities;
using Ac.Gui.Forms;
using Ac.Mui;

using OpeningType = EvmeVik.Revit.CutOpeningPro.Enums.OpeningType;

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.Models
{
    public class ModelDataAnalyzer
    {
        public WorkMode Mode;

        private CoBimCoreManager _coCore;        

        private List<ElementPair> _readPairs = new List<ElementPair>();
        
        private List<ElementPair> _insertedPairs = new List<ElementPair>();

        /// <summary>
        /// Read pairs that matched a pair already stored in the project, plus joined project pairs
        /// that carry their matched read pairs as sub-pairs.
        /// </summary>
        private List<ElementPair> _readPairsAlreadyInProject = new List<ElementPair>() ;

        private IFactory<IChangesProvider, CoBimCoreManager> _changesProviderFactory;

        private IValueProvider<List<ElementChangeType>, ElementChangeType> _mainChangeDefiner;

        /// <summary>
        /// Passed as the name argument to TaskExecutor.ExecuteTaskModalOrModless when pruned pairs
        /// are saved.
        /// </summary>
        public string ModelessDomainName = "FE6C0A37-F059-4377-94BF-753AECBDC713";

        public CoBimCoreManager CoCore
        {
            get { return _coCore; }
            set { _coCore = value; }
        }

        public List<ElementPair> ReadPairs
        {
            get { return _readPairs; }
            set { _readPairs = value; }
        }

        /// <summary>
        /// The getter replaces a null list with an empty one, so callers never get null here even
        /// after a null assignment.
        /// </summary>
        public List<ElementPair> InsertedPairs
        {
            get
            {
                if (_insertedPairs == null)
                {
                    _insertedPairs = new List<ElementPair>();
                }

                return _insertedPairs;
            }
            set { _insertedPairs = value; }
        }

        public List<ElementPair> ReadPairsAlreadyInProject
        {
            get { return _readPairsAlreadyInProject; }
            set { _readPairsAlreadyInProject = value; }
        }

        public ModelDataAnalyzer(CoBimCoreManager docH)
        {
            CoCore = docH;
        }

        /// <summary>
        /// Loads the pairs stored in the current project document and drops those whose opening can
        /// no longer be found. For example, with 5 stored pairs and 2 missing openings, count is 2,
        /// the 3 remaining pairs are saved back and become InsertedPairs.
        /// </summary>
        public void ExtractExistingPairsFromDocument()
        {
            var exisitingPairs = ElementPairCollection.ReadElementPairCollectionForDocument(CoCore.DocH.CurrentProjectDocument);

            if (!exisitingPairs.IsNullOrEmpty())
            {
                var count = exisitingPairs.RemoveAll(x => CoCore.DocH.GetOpening(x) == null);

                if (count > 0)
                {
                    // The save runs only when something was removed, so an unchanged stored list
                    // causes no transaction.
                    TaskExecutor.ExecuteTaskModalOrModless(() =>
                    {
                        UpdateOpeningPersistance(exisitingPairs);
                    }, ModelessDomainName);
                }

                // If every stored pair was pruned, the emptied list is still saved, but
                // InsertedPairs keeps its previous value rather than becoming empty.
                if (!exisitingPairs.IsNullOrEmpty())
                {
                    InsertedPairs = exisitingPairs;
                }
            }
        }

        /// <summary>
        /// Writes the pairs into the project inside its own transaction. A failed save rolls the
        /// transaction back, so the stored pairs stay as they were; the exception is swallowed.
        /// </summary>
        public void UpdateOpeningPersistance(List<ElementPair> pairs)
        {
            try
            {
                CoCore.DocH.StartTransaction($"{Localization.GetString("messageUpdatingCutOpeningData")}");
                ElementPairCollection.SaveElementPairsWithUpdateExisting(CoCore.DocH.CurrentProjectDocument, pairs);
                CoCore.DocH.CommitTransaction(false);
            }
            catch (Exception ex)
            {
                // Rolls back only a transaction that exists and has started, so a failure inside
                // StartTransaction itself does not cause a second error here.
                if (CoCore.DocH.Transaction != null && CoCore.DocH.Transaction.HasStarted())
                {
                    CoCore.DocH.Transaction.RollBack();
                }
            }
        }

        /// <summary>
        /// Does nothing unless both InsertedPairs and ReadPairs have items. Afterwards ReadPairs
        /// holds only pairs with no counterpart in the project, and each project pair's session
        /// state is None or NotFoundInReadFile.
        /// </summary>
        public void FilterReadPairsByAlreadyInsertedForXMLRead()
        {
            if (!InsertedPairs.IsNullOrEmpty() && !ReadPairs.IsNullOrEmpty())
            {
                // The session state is reset first, so a NotFoundInReadFile mark from an earlier
                // read does not survive when the pair now appears in the file.
                InsertedPairs.ForEach(x => x.PairStateTypeInSession = ElementChangeType.None);

                InsertedPairs.ForEach(x =>
                {
                    if (!ReadPairs.Any(i => ElementPairUtils.IsEqualOrSubOpening(i, x)))
                    {
                        x.PairStateTypeInSession = ElementChangeType.NotFoundInReadFile;
                    }
                });
                
                if (!InsertedPairs.IsNullOrEmpty())
                {
                    // Here the read pair is the first argument and the project pair the second,
                    // the same order used in every later match against InsertedPairs.
                    ReadPairsAlreadyInProject = ReadPairs.FindAll(x => InsertedPairs.Any(i => ElementPairUtils.IsEqualOrSubOpening(x, i)));

                    //Получаю данные, которым присвоена статус объединено, а в XML родительского отверстия нет, но есть дочернее
                    var joinedPairsInXML = InsertedPairs.FindAll(i => i.IsJoined && ReadPairsAlreadyInProject.Any(readAlreadyInProject => ElementPairUtils.IsEqualOrSubOpening(readAlreadyInProject,i)));

                    // Collects joined project pairs that received matched read pairs as sub-pairs;
                    // they are appended only after the identity copy below.
                    List<ElementPair> joinedReadPairs = new List<ElementPair>();

                    if (!joinedPairsInXML.IsNullOrEmptyIList())
                    {
                        foreach (var joinedPairInXML in joinedPairsInXML)
                        {
                            // All read pairs matching this joined pair become its
                            // SubElementPairsFromXml, and they are removed from
                            // ReadPairsAlreadyInProject so the opening is not represented twice.
                            var readPairs = ReadPairsAlreadyInProject.FindAll(x => ElementPairUtils.IsEqualOrSubOpening(x, joinedPairInXML));

                            if (!readPairs.IsNullOrEmptyIList())
                            {
                                //если есть дочерние, удаляем их из непосредственных данных (чтоб не было двух отверстий)
                                ReadPairsAlreadyInProject.RemoveAll(pair => readPairs.Any(p => ElementPairUtils.IsEqualOrSubOpening(pair, p)));

                                joinedPairInXML.SubElementPairsFromXml = readPairs;
                                joinedReadPairs.Add(joinedPairInXML);
                            }
                        }
                    }

                    // Заполняем данные, Id, GUID (нужны для UPDATE AnalyzeReadPairsFromXML включая те, у которых вся информация о пересечении отличается от считанной
                    // PairGUID - нужно у существующих, чтоб при связке по GUID ничего не менялось)
                    foreach (var readAlreadyInProject in ReadPairsAlreadyInProject)
                    {
                        var prevInsertedPair = InsertedPairs.Find(i => ElementPairUtils.IsEqualOrSubOpening(readAlreadyInProject, i));

                        if (prevInsertedPair != null)
                        {
                            readAlreadyInProject.PairGuid = prevInsertedPair.PairGuid;
                            readAlreadyInProject.OriginalPair = prevInsertedPair;
                            readAlreadyInProject.GUID = prevInsertedPair.GUID;
                            readAlreadyInProject.Id = prevInsertedPair.Id;
                        }
                    }

                    // The joined pairs are project pairs themselves, so adding them after the
                    // identity loop keeps them from being matched and overwritten with their own
                    // values.
                    if (!joinedReadPairs.IsNullOrEmptyIList())
                    {
                        ReadPairsAlreadyInProject.AddRange(joinedReadPairs);
                    }

                    if (!ReadPairsAlreadyInProject.IsNullOrEmptyIList())
                    {
                        foreach (var readAlreadyInProject in ReadPairsAlreadyInProject)
                        {
                            // Only IdentityData parameters are kept; a pair without export
                            // parameters keeps whatever ParameterFromExportedOpeningsXml it had.
                            if (!readAlreadyInProject.CuttingElement.ExportParameters.IsNullOrEmptyIList())
                            {
                                readAlreadyInProject.ParameterFromExportedOpeningsXml = readAlreadyInProject.CuttingElement.ExportParameters.FindAll(x => x.ParameterGroup == GroupTypeId.IdentityData);
                            }
                        }
                    }

                    // Runs last because the matches above read ReadPairs; removing first would
                    // leave nothing to copy identities into.
                    ReadPairs.RemoveAll(x => InsertedPairs.Any(i => ElementPairUtils.IsEqualOrSubOpening(x, i)));
                }
            }
        }

        /// <summary>
        /// Removes each non-null entry of deletePairs from elementPairs by List.Remove, so only the
        /// first equal occurrence goes. Either list being null or empty makes it a no-op, and any
        /// exception is swallowed.
        /// </summary>
        public void RemoveElements(List<ElementPair> elementPairs, List<ElementPair> deletePairs)
        {
            try
            {
                if (!elementPairs.IsNullOrEmptyIList() && !deletePairs.IsNullOrEmptyIList())
                {
                    foreach (var pair in deletePairs)
                    {
                        if (pair != null)
                        {
                            elementPairs.Remove(pair);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }            
        }

        /// <summary>
        /// Returns two entries per pair whose host element resolved in the model, cutting first and
        /// then host, each with the pair as AdditionalData. Pairs without a host are skipped, and
        /// an exception stops the loop but still returns the entries collected so far.
        /// </summary>
        public List<ElementInfoCS> AnalyzeReadPairsFromXML(ref List<ParameterInfo> exportedParameters)
        {
            var collectedElems = new List<ElementInfoCS>();

            try
            {
                if (!ReadPairs.IsNullOrEmpty())
                {
                    // Resolves the model elements of ReadPairs first; the null checks below depend
                    // on this to tell which hosts and cutting elements exist in the project.
                    CoCore.BimParser.CollectElementsForElementPairs(ReadPairs,false);

                    foreach (var pair in ReadPairs)
                    {
                        if (pair.HostElement != null && pair.HostElement.oElement != null)
                        {
                            var hostObj = new ElementInfoCS(pair.HostElement.oElement, true);
                            hostObj.AdditionalData = pair;
                            hostObj.AdditionalElement = pair.HostElement;

                            // When the cutting element is not in the model, an empty info is built
                            // and filled from the pair's grouping parameters instead.
                            var cuttingObj = pair.CuttingElement.oElement != null ? new ElementInfoCS(pair.CuttingElement.oElement, true) : new ElementInfoCS();

                            if (pair.CuttingElement.oElement == null)
                            {
                                pair.CuttingElement.AssignBidGroupingParametersForElementInfoCS(cuttingObj);

                                if (!pair.CuttingElement.ExportParameters.IsNullOrEmptyIList())
                                {
                                    foreach (var exportedPI in pair.CuttingElement.ExportParameters)
                                    {
                                        // Adds a parameter only if no equal one (by IsEqual) is
                                        // already in exportedParameters, so repeated calls across
                                        // pairs build a list without duplicates.
                                        if (!exportedParameters.Any(pI => pI.IsEqual(exportedPI)))
                                        {
                                            exportedParameters.Add(exportedPI);
                                        }
                                    }
                                }
                            }

                            // Exported openings keep their IdentityData parameters from the file
                            // whether or not their cutting element resolved.
                            if (pair.OpeningStatus == OpeningType.Exported &&
                                !pair.CuttingElement.ExportParameters.IsNullOrEmptyIList())
                            {
                                pair.ParameterFromExportedOpeningsXml = pair.CuttingElement.ExportParameters.FindAll(x => x.ParameterGroup == GroupTypeId.IdentityData);
                            }

                            cuttingObj.AdditionalData = pair;
                            cuttingObj.AdditionalElement = pair.CuttingElement;

                            collectedElems.Add(cuttingObj);
                            collectedElems.Add(hostObj);
                        }
                    }
                }
            }
            catch (Exception ex)
            {

            }
            
            return collectedElems;
        }

        /// <summary>
        /// Each call builds a new changes provider from config for CoCore and sets PairStateType on
        /// every pair that reports at least one change. Pairs with no changes keep their previous
        /// state, and an empty or null list does nothing.
        /// </summary>
        public void DefineElementChanges(ConfigurationVM config, List<ElementPair> elementPairs)
        {
            if (!elementPairs.IsNullOrEmpty())
            {
                _changesProviderFactory = new MepOpeningChangesProviderFactory(config);
                _mainChangeDefiner = new MainChangeByPriorityProvider();

                var changesProvider = _changesProviderFactory?.Construct(CoCore);

                if (changesProvider != null)
                {
                    // True means a caller already showed the progress window; this method then
                    // leaves it open when it finishes.
                    var isProgressShown = true;

                    if (!Progress.IsShown)
                    {
                        Progress.Show($"{Localization.GetString("commandMepOpeningsRevision")}", true);
                        isProgressShown = false;
                    }

                    var count = elementPairs.Count;
                    var iteration = 1;

                    Progress.ProgressInit(elementPairs.Count);

                    foreach (var pair in elementPairs)
                    {
                        // The message receives the 1-based iteration and the total, e.g. 3 and 10
                        // for the third of ten pairs.
                        Progress.SetStatus(string.Format(Localization.GetString("messageAnalyzingPairs"), iteration, count));

                        var changes = changesProvider.Provide(pair);

                        if (!changes.IsNullOrEmptyIList())
                        {
                            // When several changes are found, the main-change provider chooses a
                            // single one by priority to become the pair's state.
                            pair.PairStateType = _mainChangeDefiner.Provide(changes);
                        }

                        Progress.ProgressNext();

                        iteration++;
                    }

                    Progress.SetStatus($"");

                    // Hides the window only if this method opened it, so a caller's progress
                    // display stays visible.
                    if (!isProgressShown)
                    {
                        Progress.Hide();
                    }
                }
            }
        }

        /// <summary>
        /// Обновление элементов в InsertedElementPairs
        /// </summary>
        /// <param name="updatedPairs"></param>
        public void UpdateInsertedElementPairs(List<ElementPair> updatedPairs)
        {
            try
            {
                // The list is copied to a local because a property cannot be passed by ref;
                // assigning it back keeps any list the utility returns. Any exception is
                // swallowed, leaving InsertedPairs as the utility left it.
                var insertedPairs = InsertedPairs;

                ElementPairUtils.UpdateElementPairEntries(updatedPairs, ref insertedPairs);

                InsertedPairs = insertedPairs;
            }
            catch (Exception ex)
            {
                
            }
        }
    }
}
