using System.IO;

namespace Jalnovik.TestTools;

/// <summary>
/// Model, only used for testing.
/// </summary>
public class MockFileUploadModel {

    public Stream SingleFileUploadAsStream { get; set; }

    public byte[] SingleFileUploadAsByteArray { get; set; }

    public Stream[] MultipleFileUpload { get; set; }
}
