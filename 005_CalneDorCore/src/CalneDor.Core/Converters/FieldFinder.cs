using System;
using System.Linq;
using CalneDor.Core.CodeGen;

namespace CalneDor.Core.Converters
{
	/// <summary>
	/// Provides special methods for locating specific fields that match the supplied criteria.
	/// </summary>
	public static class FieldFinder
	{
		/// <summary>
		/// Determines whether or not the supplied <see cref="dataStructure"/> has one or more fields with the specified
		/// special behaviours within the supplied <see cref="behaviours"/>.
		/// </summary>
		/// <param name="generationContext">Generation context.</param>
		/// <param name="dataStructure">Data structure to search within.</param>
		/// <param name="behaviours">Specified special behaviours to search for.</param>
		/// <param name="field">Outputs the first field encountered that has the specified special behaviours.</param>
		/// <returns>True if one or more fields with the specified behaviours was encountered; False otherwise.</returns>
		public static bool TryGetFieldWithSpecialBehaviours(
			GenerationContext generationContext,
			DataStructure dataStructure,
			SpecialFieldBehaviours behaviours,
			out Field field)
		{
			if (generationContext == null)
				throw new ArgumentNullException(nameof(generationContext));
			if (dataStructure == null)
				throw new ArgumentNullException(nameof(dataStructure));

			field = dataStructure.AllFields.FirstOrDefault(
				f => (f.SpecialFieldBehaviours & behaviours) == behaviours);
			
			return field != null;
		}
	}
}
