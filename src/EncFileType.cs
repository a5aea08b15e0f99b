/*
 * Declares a two-member enumeration of file kinds, CSV and TXT, backed by int.
 */
namespace ObteLix {
    /// <summary>
    /// Explicit values 0 and 1 keep each integer fixed if members are reordered.
    /// </summary>
    public enum EncFileType : int { CSV = 0, TXT = 1 };
}
