/*
 * Loads the naming convention list when the component initialises, through a protected virtual
 * method a subclass can override, and exposes it as NamingConventions.
 */
using CalneDor.Core.Languages;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Languages;

public class NamingConventionSelectorViewModel
{
    public NamingConventionList NamingConventions { get; private set; } = null!;

    public async Task OnInitializedAsync()
    {
        NamingConventions = await NamingConventionList_LoadAsync();
    }

    protected virtual async Task<NamingConventionList> NamingConventionList_LoadAsync() => await NamingConventionList.GetNamingConventionListAsync();
}
