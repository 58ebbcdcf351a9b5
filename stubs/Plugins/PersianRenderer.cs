// Stand-in for the PersianRenderer plug-in (Persian text shaping, which would outgrow its callers):
// the text is returned as given.
public static class PersianRenderer
{
    public enum NumberMode { Persian, Latin }

    public static string RenderStr(string text, NumberMode mode) => text;
}
