/*
 * Stands in for CoCreateInstance of the Windows COM runtime (ole32.dll), which Mono calls when a
 * program creates a COM class by its CLSID (Type.GetTypeFromCLSID, then Activator.CreateInstance).
 * No COM server is registered here. When that call fails, Mono 6.8 aborts the whole process instead
 * of throwing, so this stand-in hands back a bare object that answers only IUnknown: casting it to
 * one of the device's interfaces then throws InvalidCastException, which the callers handle as a
 * device that could not be created. Built by test.sh into artifacts/native (LD_LIBRARY_PATH).
 */
#include <string.h>

typedef struct { unsigned char bytes[16]; } Guid;
typedef struct Unknown Unknown;
typedef struct
{
    int (*QueryInterface)(Unknown *self, const Guid *iid, void **result);
    unsigned int (*AddRef)(Unknown *self);
    unsigned int (*Release)(Unknown *self);
} UnknownMethods;
struct Unknown { const UnknownMethods *methods; };

static const Guid IID_IUnknown = {{0, 0, 0, 0, 0, 0, 0, 0, 0xC0, 0, 0, 0, 0, 0, 0, 0x46}};
static const int E_NOINTERFACE = (int)0x80004002;

static int QueryInterface(Unknown *self, const Guid *iid, void **result)
{
    *result = memcmp(iid, &IID_IUnknown, sizeof(Guid)) == 0 ? self : 0;
    return *result ? 0 : E_NOINTERFACE;
}

/* One static object, so counting references has nothing to free. */
static unsigned int AddRef(Unknown *self) { return 1; }
static unsigned int Release(Unknown *self) { return 1; }

static const UnknownMethods methods = { QueryInterface, AddRef, Release };
static Unknown bareObject = { &methods };

int CoCreateInstance(const Guid *clsid, void *outer, unsigned int context, const Guid *iid, void **result)
{
    return QueryInterface(&bareObject, iid, result);
}
