/*
 * Contract for a text normalizer that maps one string to another.
 */
namespace SolriLix.TextLibrary
{
    public interface INormalizer
    {
        string Normalize(string Source);
    }
}
