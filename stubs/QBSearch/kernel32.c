/* Linux-only stand-in for the three kernel32 functions QBDataRetrieverProxy uses (LoadLibrary, GetProcAddress, FreeLibrary), implemented over dlopen/dlsym/dlclose. */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <stdlib.h>
#include <string.h>

#define EXPORT __attribute__((visibility("default")))

/* LoadLibrary: opens `name` from the folder holding this shared object, falling back to the
   normal dlopen search. Returns the handle, or NULL on failure. */
EXPORT void *LoadLibrary(const char *name)
{
    Dl_info info;
    void *handle = NULL;

    if (name == NULL)
        return NULL;
    if (dladdr((void *)&LoadLibrary, &info) && info.dli_fname != NULL) {
        const char *slash = strrchr(info.dli_fname, '/');
        size_t dirlen = slash ? (size_t)(slash - info.dli_fname) : 1;
        const char *dir = slash ? info.dli_fname : ".";
        char *path = malloc(dirlen + 1 + strlen(name) + 1);
        if (path != NULL) {
            memcpy(path, dir, dirlen);
            path[dirlen] = '/';
            strcpy(path + dirlen + 1, name);
            handle = dlopen(path, RTLD_NOW);
            free(path);
        }
    }
    if (handle == NULL)
        handle = dlopen(name, RTLD_NOW);
    return handle;
}

/* GetProcAddress: looks up an exported symbol in a module returned by LoadLibrary. */
EXPORT void *GetProcAddress(void *module, const char *name)
{
    return (module != NULL && name != NULL) ? dlsym(module, name) : NULL;
}

/* FreeLibrary: releases a module; returns 1 (TRUE) on success, 0 on failure. */
EXPORT int FreeLibrary(void *module)
{
    return (module != NULL && dlclose(module) == 0) ? 1 : 0;
}
