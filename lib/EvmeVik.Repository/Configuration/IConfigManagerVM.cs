namespace EvmeVik.Repository.Configuration
{
    /// <summary>
    /// The configuration manager behind a configuration tree window: it gives the view model of the
    /// configuration being edited and saves it as the default when the window is confirmed.
    /// </summary>
    public interface IConfigManagerVM<T>
    {
        T GetCurentConfigVM();

        bool SaveAndSetDefaultConfig();
    }
}
