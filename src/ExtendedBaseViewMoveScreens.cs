/// <summary>
/// An empty subclass of BaseViewPresenter that adds nothing.
/// </summary>
public class ExtendedBaseViewMoveScreens:BaseViewPresenter
{
}
