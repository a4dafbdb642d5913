/*
 * Bundles the inputs a view-model factory needs into one object: the wrapped measure rule and the
 * two display-model repositories for dimension types and dimension visibility. Only the
 * constructor sets them; callers can read them but not change them.
 */
using EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.ModelWrappers;
using EvmeVik.Repository.Repositories.Interfaces;
using EvmeVik.Common.Model;
namespace EvmeVik.Revit.FramingExtensions4D.Forms.FramingDimensioning.UI.Factories.FactoryModels
{
	public class StandardViewModelFactoryModel
	{
		public MeasureRuleWrapper MeasureRule
		{
			get;
			private set;
		}

		public IGetRepositoryWithMaybe<DisplayModel> DimensionTypesRepository
		{
			get;
			private set;
		}

		public IGetRepositoryWithMaybe<DisplayModel> DimensionVisibilityRepository
		{
			get;
			private set;
		}

		/// <summary>
		/// Arguments are stored exactly as passed, with no null checks.
		/// </summary>
		public StandardViewModelFactoryModel(MeasureRuleWrapper measureRule, IGetRepositoryWithMaybe<DisplayModel> dimensionTypesRepository, IGetRepositoryWithMaybe<DisplayModel> dimensionVisibilityRepository)
		{
			MeasureRule = measureRule;
			DimensionTypesRepository = dimensionTypesRepository;
			DimensionVisibilityRepository = dimensionVisibilityRepository;
		}
	}
}
