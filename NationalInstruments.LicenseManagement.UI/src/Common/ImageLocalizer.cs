using System.Drawing;
using System.Reflection;
using System.Resources;

namespace NationalInstruments.LicenseManagement.UI.Common
{
  /// <summary>
  /// ImageLocalizer converts images in the program resources (numbered or lookup based) into localized images
  /// </summary>
  public class ImageLocalizer
  {
    #region Private Members
    private readonly ResourceManager resourceImages;
    #endregion

    /// <summary>
    /// Constructor to initialize the Localizer
    /// </summary>
    public ImageLocalizer()
    {
      // The base name must match the embedded resource name. Lookups use the current UI culture
      // and fall back to the neutral resources.
      resourceImages = new ResourceManager("NationalInstruments.LicenseManagement.UI.LocalizedImageResources.LocalizedImageResources", Assembly.GetExecutingAssembly());
    }

    /// <summary>
    /// Provides a gateway the image resource from the Resource Manager object,
    /// With the format the same as this class.
    /// </summary>
    /// <param name="lookup">The string to lookup (needs to be a valid .NET resource name)</param>
    /// <returns>Bitmap of the resouce if it exists</returns>
    public Bitmap GetImage(string lookup)
    {
      // Returns null when the name is absent or the resource is not a Bitmap. A missing resource
      // file itself throws MissingManifestResourceException.
      return resourceImages.GetObject(lookup) as Bitmap;
    }
  }
}
