/// <summary>
/// Exposes the vendor code as a public compile-time string constant.
/// </summary>
public class VendorCode
{
    public const string strVendorCode = "YOUR_VENDOR_LICENSE_CODE";
}
