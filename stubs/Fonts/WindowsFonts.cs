// Stand-in for the Windows fonts folder, not those fonts: every family that the PDF report asks for
// (Verdana, Tahoma, Courier New, ...) is served from Debian's DejaVu Sans faces (package fonts-dejavu-core).
using System.IO;
using PdfSharp.Fonts;

public class WindowsFonts : IFontResolver
{
    const string Folder = "/usr/share/fonts/truetype/dejavu/";

    public FontResolverInfo ResolveTypeface(string familyName, bool bold, bool italic) =>
        new FontResolverInfo("DejaVuSans" + (bold || italic ? "-" : "") + (bold ? "Bold" : "") + (italic ? "Oblique" : ""));

    public byte[] GetFont(string faceName) => File.ReadAllBytes(Folder + faceName + ".ttf");
}
