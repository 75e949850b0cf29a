/*
 * Holds fixed text for a PDF-to-image conversion: status messages tagged "[PDF2IMG]" and
 * title/description pairs for its options. There is no behaviour here. The values are compile-time
 * constants, so other assemblies that use them keep the old text until they are rebuilt.
 */
using System;
using System.Drawing;
using System.IO;
using System.Resources;

namespace TordaVo.Converters
{
  public class ConvertStrings
  {
    /// <summary>
    /// The Msg constants are status lines. MsgInvalidPageNumber and MsgRendering end in a space so
    /// a page number can be appended directly; for example MsgRendering + 3 gives "[PDF2IMG]
    /// Rendering page 3".
    /// </summary>
    public const string MsgAbort = "[PDF2IMG] Abort by user.";
    public const string MsgConversionOk = "[PDF2IMG] Done.";
    public const string MsgInputErr = "[PDF2IMG] Could not open input PDF file.";
    public const string MsgInputOk = "[PDF2IMG] PDF file opened.";
    public const string MsgInvalidPageNumber = "[PDF2IMG] Invalid page number: ";
    public const string MsgLicenseError = "[PDF2IMG] No valid license key found.";
    public const string MsgOutputErr = "[PDF2IMG] Could not create output file.";
    public const string MsgOutputOk = "[PDF2IMG] Image file created.";
    public const string MsgPasswordCorrect = "[PDF2IMG] Password correct, encrypted PDF file opened.";
    public const string MsgPasswordIncorrect = "[PDF2IMG] Password incorrect for encrypted PDF file.";
    public const string MsgPreviewErr = "[PDF2IMG] Selected image format cannot be previewed.";
    public const string MsgRendering = "[PDF2IMG] Rendering page ";
    /// <summary>
    /// The str constants come mostly in Title and Descr pairs for one option each. Descriptions use
    /// \r\n line breaks and tabs for column alignment, so they only line up where the text is shown
    /// on several lines.
    /// </summary>
    public const string strAbort = "Abort";
    public const string strAllPagesDescr = "Convert all pages in the current document. If the document has mulitple pages, ensure the output image format suports multiple pages (e.g. TIFF, JBIG2).";
    public const string strAllPagesTitle = "Convert All Pages";
    /// <summary>
    /// Lists the allowed bits per pixel for each output format, with TIFF split by compression
    /// type; for instance JPEG accepts 8 for gray or 24 for RGB.
    /// </summary>
    public const string strBitDescr = "The amount of bits that are used to describe one pixel.\r\nSupported values are (Color space in brackets):\r\nBMP\t: 1, 2, 4, 8, 24\r\nEPS\t: 1, 2, 4, 8, 24\r\nGIF\t: 2-8 (Palette)\r\nJBIG\t: 1 (Gray)\r\nJPEG\t: 8 (Gray), 24 (RGB)\r\nJPEG2k\t: 8 (Gray), 24 (RGB)\r\nPNG\t: 1-8 (Palette), 24 (RGB)\r\nTIFF\r\n  G3, G4\t: 1 (Gray)\r\n  LZW\t: see GIF\r\n  Flate\t: 1, 2, 4, 8, 24\r\n  Raw\t: 1, 2, 4, 8, 24";
    public const string strBitTitle = "Set Color Depth";
    public const string strBrowseImgDescr = "Browse for image file.";
    public const string strBrowsePDFDescr = "Browse for PDF file.";
    public const string strCenterDescr = "Horizontally and verticaly center the page on the image.";
    public const string strColosSpaceDescr = "Set the color space. See also Tooltip for color depth.";
    public const string strCompressionDescr = "Set the compression type for TIFF.\r\n(Has no impact on other file formats.)";
    public const string strConvert = "Convert";
    public const string strConvertDescr = "Convert PDF to image.";
    public const string strDitheringDescr = "Set the dithering mode for black/white images.\r\nDefault: Floyd-Steinberg";
    /// <summary>
    /// Points convert to pixels through 72 points per inch: at 144 dpi a page 612 points wide
    /// becomes 612 / 72 * 144 = 1224 pixels.
    /// </summary>
    public const string strDpiDescr = "The the output resolution of the image in DPI (dots per inch).\r\nA PDF has a resolution of 72dpi, i.e. 1 PDF point = 1/72 inch.\r\nThe higher the resolution of the image the more pixels per point it has and the better the visual quality, but also the higher the file size.";
    public const string strDpiTitle = "Set Resolution";
    /// <summary>
    /// The size fields it names are the ones described by strXDescr and strYDescr.
    /// </summary>
    public const string strFitDescr = "Scale the PDF page proportionally that both width and height fit onto the given image dimensions set using \"Set Size(X, Y)\".";
    public const string strFitTitle = "Fit Page on Image";
    public const string strInputDescr = "The drive and path of the PDF input file.\r\nThe PDF should be a valid PDF according the PDF Reference Manual.";
    public const string strInputTitle = "PDF Input File";
    /// <summary>
    /// By this text the output format follows the file extension, and several extensions map to one
    /// format, such as .jpg, .jpe and .jpeg.
    /// </summary>
    public const string strOutputDescr = "The drive and path of the image output file.\r\nThe file extension determins the image type.\r\nSupported extensions are:\r\n.bmp\t\t: Windows Bitmap\r\n.eps\t\t: Encapsulated PostScript\r\n.gif\t\t: Graphics Interchange Format\r\n.jb2\t\t: Joint Bi-level Image Experts Group\r\n.jp2, .jpx\t\t: JPEG2000\r\n.jpg, .jpe, .jpeg\t: Joint Photographic Expert Group\r\n.png\t\t: Portable Network Graphics\r\n.tif, .tiff\t\t: Tagged Image File Format";
    public const string strOutputTitle = "Image Output File";
    public const string strPasswordDescr = "The user or owner password if the document is encrypted. If there is no user password set, no password needs to be provided. i.e. this field can be left empty.";
    public const string strPasswordTitle = "Password for Encrypted PDF";
    /// <summary>
    /// By this text, preview converts only the first page of the selected range.
    /// </summary>
    public const string strPreviewDescr = "If enabled, only the 1st page of the selected page range is converted and displayed in a separate window.\r\nNot all image formats can be previewed.Supported are: BMP, GIF, JPEG, PNG, TIFF(certain compression types only).\r\n";
    public const string strPreviewTitle = "Show Image Preview";
    /// <summary>
    /// States a quality range of 1 to 100 with 75 as the default; nothing in this class enforces
    /// it.
    /// </summary>
    public const string strQualityDescr = "The image quality index for lossy compression algorithms such as JBIG2, JPEG and JPEG2000.\r\nQuality index range: 1 (smallest file size) to 100 (best image quality), Default: 75.";
    public const string strQualityTitle = "Set Image Quality Index";
    public const string strRangeDescr = "Set the range of pages that are to be converted.\r\nNote that only certain image formats support multipage, such as TIFF or JBIG2.\r\nEnsure an existing page range is specified.";
    public const string strRangeTitle = "Set the Page Range";
    /// <summary>
    /// A blank width or height means the value is computed, as strYDescr also says for the height.
    /// </summary>
    public const string strXDescr = "Set the width of the image in pixels.\r\nLeave this field blank to automatically calculate the width.";
    public const string strYDescr = "Set the height of the image in pixels.\r\nLeave this field blank to automatically calculate the height.";
  }
}
