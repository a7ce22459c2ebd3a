/* Stands in for PrivilegesWin32.dll, the native licence library that PrivilegeLicense (010),
 * PrivilegesInterfaceWrapper (011) and LicenseManager (012) call. It always refuses: no licence
 * is ever active and no key exists, so nothing activates it. The genuine check answers
 * ProductNeedsToBeActivated, no operation or show is allowed, the displayable details and
 * privileges are empty lists and the backdoor code and order number are empty strings. The
 * privileges never change, so the hooked callbacks are kept but never called. */
#include <stdint.h>
#include <stdlib.h>
#include <string.h>

#define PRODUCT_NEEDS_TO_BE_ACTIVATED 4
#define PROXY_NOT_APPLIED 1
#define HOOKS 16

typedef void (*privileges_changed)(int32_t result);

/* The header the GetDisplayable* calls hand out: a count of {name, details} string pairs, here none. */
typedef struct { void *details; int32_t count; } detail_list;

static privileges_changed hooks[HOOKS];
static int32_t deactivated_by_user;

/* No licence file or key exists to load, and nothing here activates one. */
void CreateCliLicense(const char *guid) { }
void CreateWorkflowLicense(void) { }
void CreateEngineeringLicense(const char *guid) { }
void CreateDevelopmentLicense(const char *guid) { }
void DisposeLicense(void) { }
void DebugAddOperationOnFeatureWin32(int32_t operation, int32_t feature) { }
void DebugAddOperationOnPluginWin32(int32_t operation, int32_t plugin) { }
void DebugActivateWin32(void) { }

void HookToPrivilegesChangedEventWin32(privileges_changed callback)
{
    for (int i = 0; i < HOOKS; i++)
        if (!hooks[i]) { hooks[i] = callback; return; }
}

void UnHookToPrivilegesChangedEventWin32(privileges_changed callback)
{
    for (int i = 0; i < HOOKS; i++)
        if (hooks[i] == callback) { hooks[i] = NULL; return; }
}

uint8_t GetIsActivatedWin32(void) { return 0; }
uint8_t GetIsDeactivatedByUserWin32(void) { return deactivated_by_user != 0; }
void SetIsDeactivatedByUserWin32(int32_t value) { deactivated_by_user = value; }

/* Nothing is shown, so there is nothing to skip. */
void SetDisplayableLicenseDetailsFeaturesToSkipWin32(const int32_t *features, int32_t count) { }
void SetDisplayableLicenseDetailsPluginsToSkipWin32(const int32_t *plugins, int32_t count) { }

void ForceUpdateWin32(void) { }
int32_t DeActivateWin32(void) { return 0; }
/* There is no activation server to reach through a proxy. */
int32_t UpdateProxySettings32(const char *address) { return PROXY_NOT_APPLIED; }
int32_t GetIsLicenseGenuineWin32(int32_t forceCheck) { return PRODUCT_NEEDS_TO_BE_ACTIVATED; }

uint8_t OperationAllowedOnFeatureWin32(int32_t feature, int32_t operation) { return 0; }
uint8_t OperationAllowedOnPluginWin32(int32_t plugin, int32_t operation) { return 0; }
uint8_t ShowAllowedOnFeatureWin32(int32_t feature) { return 0; }
uint8_t ShowAllowedOnPluginWin32(int32_t plugin) { return 0; }

static detail_list *empty_list(void) { return calloc(1, sizeof(detail_list)); }

detail_list *GetDisplayablePrivilegesWin32(void) { return empty_list(); }
detail_list *GetDisplayablePluginPrivilegesWin32(void) { return empty_list(); }
detail_list *GetDisplayableLicenseDetailsWin32(void) { return empty_list(); }

void FreeDisplayableDetailsWin32(detail_list *list) { free(list); }

char *GetDisplayableBackdoorCodeWin32(void) { return strdup(""); }
char *GetDisplayablePluginBackdoorCodeWin32(void) { return strdup(""); }
char *GetOrderNumberWin32(void) { return strdup(""); }
void FreeDisplayableBackdoorCodeWin32(char *code) { free(code); }
void FreeOrderNumberWin32(char *number) { free(number); }
