/*
 * One link of a chain of responsibility for opening creation. The first link whose Predicate
 * accepts the data hands it to its own ValueProvider, and any other link passes it on to
 * NextValueProvider. OpeningCreatorProviderFactory nests these links by host kind.
 */
#region Namespaces

using System;
using EvmeVik.Common.ValueProviders.Interfaces;
using EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Models;
using JetBrains.Annotations;

#endregion

namespace EvmeVik.Revit.CutOpeningPro.MepOpenings.BuisnessLogic.OpeningInsertion.Providers
{
    /// <summary>
    /// Провайдер по созданию и размещению проёма)
    /// </summary>
    public class OpeningCreationChainProvider : IOpeningCreationProvider
    {
        /// <summary>
        /// Предикат валидации
        /// </summary>
        [CanBeNull]
        public Func<OpeningCreationData, bool> Predicate { get; set; }

        /// <summary>
        /// Провайдер обрабатывающий полученные данные
        /// </summary>
        [CanBeNull]
        public IOpeningCreationProvider ValueProvider { get; set; }

        /// <summary>
        /// Цепочной следующий обработчик
        /// </summary>
        [CanBeNull]
        public IOpeningCreationProvider NextValueProvider { get; set; }

        /// <inheritdoc />
        [CanBeNull]
        public OpeningCreationResult Provide([CanBeNull] OpeningCreationData item)
        {
            // A null Predicate counts as no match, so that link is skipped. Once a predicate
            // matches, the ValueProvider's result is returned as is, even when it is null, and no
            // later link is tried.
            if (Predicate != null && Predicate(item))
            {
                return ValueProvider.Provide(item);
            }

            if (NextValueProvider != null)
            {
                return NextValueProvider.Provide(item);
            }

            // Reached only by a last link with no next provider when nothing matched.
            return null;
        }
    }
}
