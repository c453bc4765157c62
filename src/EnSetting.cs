/*
 * Gives integer setting indexes that SetSetting receives after a cast to int; the values leave
 * gaps, such as 5, 9 and 11.
 */
namespace WelraTro
{
    public enum EnSetting
    {
        IDX_ACCOUNT_TYPE = 0,
        IDX_UNIT = 1,
        IDX_SHOE_SIZE = 2,
        IDX_ANGLE = 3,
        IDX_SCAN_MODE = 4,
        IDX_ANALYZE = 6,
        IDX_RxFORM = 7,
        IDX_FILE_FORMAT = 8,
        IDX_AXIX = 10,
        IDX_VIEW_MODE = 12,
        IDX_VIDEO_INPUT = 45,
        IDX_UploadAfterSaving = 46,
    }
}
