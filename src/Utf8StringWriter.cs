using System.IO;
using System.Text;

/// <summary>
/// A StringWriter that reports UTF-8, so XmlSerializer writes encoding="utf-8" in the declaration
/// to match the UTF-8 file written afterwards.
/// </summary>
public class Utf8StringWriter : StringWriter {
	public override Encoding Encoding {
		get { return Encoding.UTF8; }
	}
}
