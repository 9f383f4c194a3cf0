/*
 * Declares network send flags as distinct bits that can be combined.
 */
namespace TordeNo.Networking {
    public enum NetFlags {
		IsImportant = 0x1,
		MinimizeDataSent = 0x8,
		FirstInLine = 0x10,
        RawDataSend = 0x20
    }
}
