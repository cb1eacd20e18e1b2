namespace Fentato.Interface;

/// <summary>
/// AlphaComposite and AlphaCompositeSourceOver share 1, so a switch cannot use both as case labels.
/// </summary>
public enum AlphaFunction : uint
{
    /// <summary>
    /// source over destination, original
    /// </summary>
    AlphaOverlay = 0,
    /// <summary>
    /// source over destination
    /// </summary>
    AlphaComposite = 1,
    /// <summary>
    /// source over destination
    /// </summary>
    AlphaCompositeSourceOver = 1,
    /// <summary>
    /// source in destination
    /// </summary>
    AlphaCompositeSourceIn = 2,
    /// <summary>
    /// source out destination
    /// </summary>
    AlphaCompositeSourceOut = 3,
    /// <summary>
    /// source atop destination
    /// </summary>
    AlphaCompositeSourceAtop = 4,
    /// <summary>
    /// destination over source
    /// </summary>
    AlphaCompositeDestinationOver = 5,
    /// <summary>
    /// destination in source
    /// </summary>
    AlphaCompositeDestinationIn = 6,
    /// <summary>
    /// destination out source
    /// </summary>
    AlphaCompositeDestinationOut = 7,
    /// <summary>
    /// destination atop source
    /// </summary>
    AlphaCompositeDestinationAtop = 8,
    /// <summary>
    /// source xor destination
    /// </summary>
    AlphaCompositeXor = 9,
    /// <summary>
    /// clear destination
    /// </summary>
    AlphaCompositeClear = 10,
    /// <summary>
    /// source minus destination
    /// </summary>
    AlphaCompositeDifference = 11,
    /// <summary>
    /// max
    /// </summary>
    AlphaCompositeLighten = 12,
    /// <summary>
    /// minimum
    /// </summary>
    AlphaCompositeDarken = 13
}
