/*
 * Stands in for the ANPR vendor's licence libraries NorbeVoApi.dll and NorbeVoApiLxr.dll, built
 * from this one source under both names. Strings arrive as UTF-16, functions are stdcall. No
 * licence is ever activated: activation, trial and offline activation are refused, the queries
 * answer "not activated", the trial has no days left and there is no licence info.
 */
#include <stdint.h>
#include <string.h>

#if defined(__i386__)
#define API __attribute__((stdcall))
#else
#define API
#endif

#define GENERIC_ERROR     (-1)
#define INVALID_PARAMETER (-2)

typedef uint16_t wchar16;

#pragma pack(push, 4)
typedef struct { uint32_t dwLowDateTime, dwHighDateTime; } FILETIME;
typedef struct {
    wchar16  LicenseKey[64];
    int32_t  OemId;
    int32_t  OemSubType;
    FILETIME ExpirationTime;
} LICENSE_INFO;
#pragma pack(pop)

int API NorbeVoIsServerRuntimeLicenseActivated(const wchar16 *devKey, const wchar16 *updateKey)
{
    return 0;
}

int API NorbeVoIsClientRuntimeLicenseActivated(const wchar16 *devKey, const wchar16 *updateKey)
{
    return 0;
}

int API NorbeVoActivateServerRuntimeLicense(const wchar16 *devKey, const wchar16 *updateKey, const wchar16 *runtimeKey)
{
    return runtimeKey ? GENERIC_ERROR : INVALID_PARAMETER;
}

int API NorbeVoActivateClientRuntimeLicense(const wchar16 *devKey, const wchar16 *updateKey)
{
    return GENERIC_ERROR;
}

int API NorbeVoActivateServerTrialLicense(const wchar16 *devKey, const wchar16 *updateKey)
{
    return GENERIC_ERROR;
}

int API NorbeVoGetServerTrialLicenseExpiryDays(const wchar16 *devKey, const wchar16 *updateKey)
{
    return 0;
}

int API NorbeVoGetActivatedServerRuntimeLicenseInfo(const wchar16 *devKey, const wchar16 *updateKey, LICENSE_INFO *info)
{
    if (!info) return INVALID_PARAMETER;
    memset(info, 0, sizeof *info);
    return GENERIC_ERROR;
}

/* Returns how many bytes of activation request it wrote (or would need): none, as it is refused. */
int API NorbeVoActivateLicenseOfflineStep1(const wchar16 *devKey, const wchar16 *serverKey, uint8_t *outBuffer, int outBufferLen)
{
    if (outBuffer && outBufferLen > 0) memset(outBuffer, 0, (size_t)outBufferLen);
    return 0;
}

int API NorbeVoActivateLicenseOfflineStep2(const wchar16 *devKey, const wchar16 *serverKey, const wchar16 *activationData)
{
    return activationData ? GENERIC_ERROR : INVALID_PARAMETER;
}
