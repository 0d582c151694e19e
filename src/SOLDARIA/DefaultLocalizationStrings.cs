namespace SOLDARIA
{
    /// <summary>
    /// Holder of the built-in texts; the callers pass each default beside its INI key.
    /// </summary>
    public class DefaultLocalizationStrings
    {
    }
}
