/*
 * Lets a tab's close button ask its owner to remove the selected tab.
 */
namespace TabControl_CloseButton
{
    interface IDeleteTabExecuted
    {
        void DeleteTabExecuted();
    }
}
