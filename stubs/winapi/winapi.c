/* Stand-in for the Windows API calls the parts import: kernel32's LoadLibrary,
 * GetProcAddress and FreeLibrary over dlopen/dlsym/dlclose, and gdi32's GetICMProfile.
 * Mono's dllmap (in FilmPackPlugin.dll.config and TorvoTo.exe.config) points the
 * DllImports here. */
#include <dlfcn.h>
#include <string.h>

void *LoadLibrary(const char *name)
{
    return name ? dlopen(name, RTLD_NOW | RTLD_LOCAL) : NULL;
}

void *GetProcAddress(void *module, const char *name)
{
    return module ? dlsym(module, name) : NULL;
}

int FreeLibrary(void *module)
{
    return module ? dlclose(module) == 0 : 0;
}

/* The screen has no ICM profile here: report the standard sRGB profile's name. The size
 * is reported first (buffer NULL), then the bytes are copied, as the caller reads them. */
int GetICMProfile(void *hdc, int *size, char *buffer)
{
    static const char name[] = "sRGB Color Space Profile.icm";
    int needed = (int)sizeof(name) - 1;
    if (size == NULL)
        return 0;
    if (buffer == NULL || *size < needed) {
        *size = needed;
        return buffer == NULL;
    }
    memcpy(buffer, name, needed);
    *size = needed;
    return 1;
}
