/*
 * Contract for moving the user interface to a given address.
 */
namespace CalneDor.UIOrchestration
{
    public interface INavigator
    {
        void NavigateTo(string uri);
    }
}
