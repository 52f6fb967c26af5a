/// <summary>
/// Five ad error codes with explicit values 0 through 4, so integer codes cast directly to members.
/// </summary>
public enum NendErrorCode {
	AD_SIZE_TOO_LARGE = 0,
	INVALID_RESPONSE_TYPE = 1,
	FAILED_AD_REQUEST = 2,
	FAILED_AD_DOWNLOAD = 3,
	AD_SIZE_DIFFERENCES = 4
}
