using CalneDor.Core.Design;
using CalneDor.Core.Systems;

namespace CalneDor.Tests.Design;

/// <summary>
/// Designs made through Core's business objects, as the create-design job makes them.
/// </summary>
public static class DesignFactory
{
	public static async Task<DesignEdit> CreateAsync(string designName)
	{
		var system = await SystemEdit.NewSystemEditAsync();
		system.SystemName = designName + " System";
		system.CodingStandardId = 1;
		system = await system.SaveAsync();

		var design = await DesignEdit.NewDesignEditAsync();
		design.DesignName = designName;
		design.SystemId = system.SystemId;
		return await design.SaveAsync();
	}
}
