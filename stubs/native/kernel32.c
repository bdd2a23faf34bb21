/*
 * Stands in for the Windows kernel32 module loader: LoadLibraryW, GetProcAddress, FreeLibrary and
 * GetLastError over dlopen, dlsym and dlclose. Built as libkernel32.so beside the assembly that
 * declares DllImport("kernel32"), where Mono finds it under that name.
 */
#include <dlfcn.h>
#include <stdint.h>
#include <stdlib.h>

#define ERROR_INVALID_HANDLE    6
#define ERROR_NOT_ENOUGH_MEMORY 8
#define ERROR_INVALID_PARAMETER 87
#define ERROR_MOD_NOT_FOUND     126
#define ERROR_PROC_NOT_FOUND    127

static __thread uint32_t last_error;

/* UTF-16 path to UTF-8, with backslashes turned into slashes. */
static char *path_from_utf16(const uint16_t *w)
{
    size_t n = 0;
    while (w[n]) n++;
    char *s = malloc(n * 3 + 1), *p = s;
    if (!s) return NULL;
    for (size_t i = 0; i < n; i++) {
        uint32_t c = w[i];
        if (c >= 0xD800 && c < 0xDC00 && w[i + 1] >= 0xDC00 && w[i + 1] < 0xE000)
            c = 0x10000 + ((c - 0xD800) << 10) + (w[++i] - 0xDC00);
        if (c == '\\') c = '/';
        if (c < 0x80) *p++ = (char)c;
        else if (c < 0x800) { *p++ = 0xC0 | c >> 6; *p++ = 0x80 | (c & 0x3F); }
        else if (c < 0x10000) { *p++ = 0xE0 | c >> 12; *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
        else { *p++ = 0xF0 | c >> 18; *p++ = 0x80 | (c >> 12 & 0x3F); *p++ = 0x80 | (c >> 6 & 0x3F); *p++ = 0x80 | (c & 0x3F); }
    }
    *p = 0;
    return s;
}

void *LoadLibraryW(const uint16_t *fileName)
{
    if (!fileName) { last_error = ERROR_INVALID_PARAMETER; return NULL; }
    char *path = path_from_utf16(fileName);
    if (!path) { last_error = ERROR_NOT_ENOUGH_MEMORY; return NULL; }
    void *h = dlopen(path, RTLD_NOW | RTLD_LOCAL);
    free(path);
    if (!h) last_error = ERROR_MOD_NOT_FOUND;
    return h;
}

void *GetProcAddress(void *module, const char *procName)
{
    if (!module || !procName) { last_error = ERROR_INVALID_HANDLE; return NULL; }
    void *f = dlsym(module, procName);
    if (!f) last_error = ERROR_PROC_NOT_FOUND;
    return f;
}

int32_t FreeLibrary(void *module)
{
    if (!module || dlclose(module) != 0) { last_error = ERROR_INVALID_HANDLE; return 0; }
    return 1;
}

uint32_t GetLastError(void)
{
    return last_error;
}
