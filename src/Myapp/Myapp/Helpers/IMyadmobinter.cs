/*
 * Contract with two display calls that ListStore2 makes through DependencyService.
 */
namespace Myapp
{
    public interface IMyadmobinter
    {
        void Show();
        void ShowMe();

    }
}
