namespace MediaOwl.Common.ScreenManagement
{
    /// <summary>
    /// Marks a screen with the extensions of <see cref="ExtendedScreen"/>.
    /// </summary>
    public interface IScreenExtensions
    {
    }
}
