public class ExtendedBaseViewMoveScreens:BaseViewPresenter
{
}
