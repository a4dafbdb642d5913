using System;
using System.Collections.Generic;
using System.Linq;
using Ac.Mui;
using Autodesk.Revit.DB;
using EvmeVik.ElementExtentions;
using EvmeVik.Revit.Extentions.BIDGUI.BidDataTableBuilder;
using EvmeVik.Revit.Extentions.BIDGUI.UserControls;
using EvmeVik.Utilities.AppDomainUtils;

namespace EvmeVik.Revit.Extentions.BIDGUI.BidDataFormInfoPersistance
{
    /// <summary>
    /// The user's choices of a grid (parameter columns, grouping, categories): asks for them and
    /// keeps them in the tool's settings folder, one file each, so the grid opens the same way
    /// next time. A grid without a saved choice uses its defaults.
    /// </summary>
    public class FormContentController
    {
        private readonly UcBidData _bidData;
        private readonly string _parametersFileName;
        private readonly string _groupingFileName;
        private readonly string _categoriesFileName;

        public FormContentController(UcBidData bidData, string parametersFileName, string groupingFileName, string categoriesFileName)
        {
            _bidData = bidData;
            _parametersFileName = parametersFileName;
            _groupingFileName = groupingFileName;
            _categoriesFileName = categoriesFileName;
        }

        /// <summary>
        /// Sets the grid's parameter columns, grouping and categories from the saved files, or
        /// from the defaults of its data.
        /// </summary>
        public void LoadSettings()
        {
            BidData data = _bidData.BidDataHolder;
            BidDataFormInfo parameters = Read(_parametersFileName);
            if (parameters != null)
                data.SelectedParameters = parameters.Parameters.Select(ToParameterInfo).ToList();
            else if (data.FormDefaultParameters != null)
                data.SelectedParameters = data.FormDefaultParameters.ToList();

            BidDataFormInfo grouping = Read(_groupingFileName);
            if (grouping != null)
                _bidData.GroupFields = grouping.Items.ToList();
            else if (data.FormDefaultGrouping != null)
                _bidData.GroupFields = data.FormDefaultGrouping.Values.SelectMany(x => x).ToList();

            BidDataFormInfo categories = Read(_categoriesFileName);
            if (categories != null)
                data.SelectedCategories = categories.Items.ToList();
        }

        /// <summary>
        /// Lets the user choose and order the grouping fields among the element fields, the
        /// parameter columns and additionalFields. True when the choice was confirmed; it is then
        /// the grid's grouping and is saved. Without allowNoGrouping at least one field must be
        /// chosen.
        /// </summary>
        public bool InvokeGroupingSelection(string caption, List<Field> additionalFields, bool allowNoGrouping)
        {
            var fields = BidDataBidGroupingConstants.GetBidGroupingParameterInfos(_bidData.BidDataHolder.AddBidGoupingParameters)
                .Where(x => GlobalConstantsBid.BidGroupingParameters.Contains(x.Name))
                .Select(x => x.Name)
                .Concat(_bidData.BidDataHolder.SelectedParameters.Select(x => x.Name))
                .Concat((additionalFields ?? new List<Field>()).Select(x => x.Name))
                .Distinct()
                .ToList();
            Func<string, string> captionOf = name =>
            {
                Field field = additionalFields?.FirstOrDefault(x => x.Name == name);
                return field != null ? field.Caption : Localization.GetString(name, name);
            };
            List<string> chosen = FormSelectItems.Select(caption, fields, _bidData.GroupFields ?? new List<string>(), captionOf, true, allowNoGrouping);
            if (chosen == null)
                return false;
            _bidData.GroupFields = chosen;
            Write(_groupingFileName, new BidDataFormInfo { Items = chosen });
            return true;
        }

        /// <summary>
        /// Lets the user choose the parameter columns among the parameters of the elements. True
        /// when confirmed; the choice is saved.
        /// </summary>
        public bool InvokeParametersSelection(string caption)
        {
            BidData data = _bidData.BidDataHolder;
            if (data.AllParameters.Count == 0)
                data.BuildTable(true);
            List<ParameterInfo> offered = data.SelectedParameters
                .Concat(data.AllParameters.Where(x => !data.SelectedParameters.Any(s => s.IsEqual(x))))
                .ToList();
            List<string> names = offered.Select(x => x.Name).Distinct().ToList();
            List<string> chosen = FormSelectItems.Select(caption, names, data.SelectedParameters.Select(x => x.Name).ToList(), x => x, true, true);
            if (chosen == null)
                return false;
            data.SelectedParameters = chosen.Select(name => offered.First(x => x.Name == name)).ToList();
            Write(_parametersFileName, new BidDataFormInfo
            {
                Parameters = data.SelectedParameters.Select(x => new BidDataFormParameter { Name = x.Name, StorageType = x.StorageType, ParameterId = x.ParameterId }).ToList()
            });
            return true;
        }

        /// <summary>
        /// Lets the user choose the categories whose elements are listed. True when confirmed;
        /// the table is then built again.
        /// </summary>
        public bool InvokeCategoriesSelection(string caption)
        {
            BidData data = _bidData.BidDataHolder;
            List<string> categories = data.AllElements.Where(x => x != null && !string.IsNullOrEmpty(x.Category)).Select(x => x.Category).Distinct().OrderBy(x => x).ToList();
            List<string> chosen = FormSelectItems.Select(caption, categories, data.SelectedCategories ?? categories, x => x, false, false);
            if (chosen == null)
                return false;
            data.SelectedCategories = chosen;
            Write(_categoriesFileName, new BidDataFormInfo { Items = chosen });
            data.BuildTable(false);
            return true;
        }

        private static ParameterInfo ToParameterInfo(BidDataFormParameter saved)
        {
            var parameterInfo = new ParameterInfo(saved.Name, saved.StorageType);
            parameterInfo.ParameterId = saved.ParameterId;
            if (saved.ParameterId < 0)
                parameterInfo.BuiltinParam = (BuiltInParameter)saved.ParameterId;
            return parameterInfo;
        }

        private static BidDataFormInfo Read(string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
                return null;
            try
            {
                return ApplicationData.DeserializeXml(typeof(BidDataFormInfo), fileName) as BidDataFormInfo;
            }
            catch (Exception)
            {
                return null;
            }
        }

        private static void Write(string fileName, BidDataFormInfo info)
        {
            if (!string.IsNullOrEmpty(fileName))
                ApplicationData.SerializeXml(info, fileName);
        }
    }
}
