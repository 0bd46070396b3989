/* Stand-in for the native licence library ActivationServices.dll that ActivationWrapper's
 * SoftwareProtection calls through IoActivationCallback (Mono's dllmap in
 * ActivationWrapper.dll.config points the import here). It ALWAYS REFUSES a licence:
 * Authorize and DeAuthorize fail, IsAuthorized says NotAuthorized (200), options are not
 * supported, there is no demo and no developer data. Opening and closing a product work;
 * the challenge code and the machine ID are computed from the product ID and this machine
 * (/etc/machine-id, else the host name).
 * Memory follows ProtectionSharp.cs: the open handle and the challenge string stay owned
 * here; the machine ID string is malloc'ed and freed by the caller (FreeHGlobal = free()
 * under Mono). */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <unistd.h>

/* Selectors, as ActivationWrapper.ActivationSelector numbers them. */
enum {
    kInitService = 101, kCloseService = 102, kGetChallenge = 103, kAuthorize = 104,
    kDeauthorize = 105, kDemoState = 106, kCheckIsAuthorized = 107, kCheckSpecificOption = 108,
    kStartDemo = 110, kGetMachineID = 111, kGetDeveloperData = 113
};

/* ActivationWrapper.ProtectionError and AuthorizationState values. */
enum { kErrorNone = 0, kErrorGeneric = 1, kUnsupported = 2, kOptionIsNotSupported = 4 };
enum { NotAuthorized = 200 };
/* ActivationWrapper.DemoState.demoStateDemoExpired */
enum { demoStateDemoExpired = -100 };

typedef struct {
    void *parameter1;
    void *parameter2;
    void *response;
} ActivationExchangeBlock;

typedef struct {
    int state;
    int remainingDays;
    int remainingLaunches;
} DemoStateStruct;

#define HANDLE_OPEN 0x4C5A4F50u   /* marks a handle whose product is open */
#define HANDLE_CLOSED 0x4C5A434Cu /* kept after closing, so a second close is refused, not a crash */

typedef struct {
    uint32_t magic;
    int productID;
    char challenge[32];
} ProductHandle;

static uint64_t fnv1a(uint64_t h, const void *data, size_t len)
{
    const unsigned char *p = data;
    size_t i;
    for (i = 0; i < len; i++) {
        h ^= p[i];
        h *= 1099511628211ULL;
    }
    return h;
}

/* The machine's identity: /etc/machine-id, else the host name. */
static uint64_t machine_hash(int productID)
{
    char buf[256] = "";
    FILE *f = fopen("/etc/machine-id", "r");
    if (f) {
        if (!fgets(buf, sizeof buf, f))
            buf[0] = 0;
        fclose(f);
    }
    if (buf[0] == 0)
        gethostname(buf, sizeof buf - 1);
    uint64_t h = fnv1a(14695981039346656037ULL, buf, strlen(buf));
    return fnv1a(h, &productID, sizeof productID);
}

/* Writes h as groups of four upper-case hex digits separated by dashes. */
static void format_code(char *out, uint64_t h)
{
    sprintf(out, "%04X-%04X-%04X-%04X", (unsigned)(h >> 48) & 0xFFFF, (unsigned)(h >> 32) & 0xFFFF,
            (unsigned)(h >> 16) & 0xFFFF, (unsigned)h & 0xFFFF);
}

static ProductHandle *open_handle(void *p)
{
    ProductHandle *h = p;
    return (h && h->magic == HANDLE_OPEN) ? h : NULL;
}

static void no_demo(DemoStateStruct *d)
{
    if (d) {
        d->state = demoStateDemoExpired;
        d->remainingDays = 0;
        d->remainingLaunches = 0;
    }
}

int IoActivationCallback(int selector, ActivationExchangeBlock *block)
{
    ProductHandle *h;
    if (!block)
        return kErrorGeneric;

    switch (selector) {
    case kInitService: /* parameter1: address of the product ID */
        if (!block->parameter1)
            return kErrorGeneric;
        h = calloc(1, sizeof *h);
        if (!h)
            return kErrorGeneric;
        h->magic = HANDLE_OPEN;
        h->productID = *(int *)block->parameter1;
        block->response = h;
        return kErrorNone;

    case kCloseService:
        h = open_handle(block->parameter1);
        if (!h)
            return kErrorGeneric;
        h->magic = HANDLE_CLOSED;
        return kErrorNone;

    case kGetChallenge: /* response: string owned by the handle */
        h = open_handle(block->parameter1);
        if (!h)
            return kErrorGeneric;
        format_code(h->challenge, fnv1a(machine_hash(h->productID), "challenge", 9));
        block->response = h->challenge;
        return kErrorNone;

    case kGetMachineID: { /* response: malloc'ed string, the caller frees it */
        char *id;
        h = open_handle(block->parameter1);
        if (!h)
            return kErrorGeneric;
        id = malloc(32);
        if (!id)
            return kErrorGeneric;
        format_code(id, machine_hash(h->productID));
        block->response = id;
        return kErrorNone;
    }

    case kAuthorize:   /* no response code is ever accepted */
    case kDeauthorize: /* there is no licence to release */
        return kErrorGeneric;

    case kCheckIsAuthorized:
        return NotAuthorized;

    case kCheckSpecificOption:
        return kOptionIsNotSupported;

    case kDemoState: /* parameter2: DemoStateStruct to fill */
        if (!open_handle(block->parameter1))
            return kErrorGeneric;
        no_demo(block->parameter2);
        return kErrorNone;

    case kStartDemo: /* a demo is never started */
        no_demo(block->parameter2);
        return kErrorGeneric;

    case kGetDeveloperData: /* no licence, so no developer data */
        return kErrorGeneric;

    default:
        return kUnsupported;
    }
}
