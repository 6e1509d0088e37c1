/// <summary>
/// A popup the back key closes. Implementers add themselves to BackButton while shown.
/// </summary>
public interface IPopup
{
    void RemovePopup();
}
