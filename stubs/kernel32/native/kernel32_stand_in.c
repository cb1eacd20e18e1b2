/* Stand-in for the one Windows kernel32 function the game's start calls (not Windows code):
   LoadLibrary over dlopen, built as libkernel32.dll.so so that [DllImport("kernel32.dll")]
   finds it on Linux. As on Windows it returns NULL on failure, with the error (an errno value)
   left for Marshal.GetLastWin32Error. */
#include <dlfcn.h>
#include <errno.h>
#include <stddef.h>
#include <unistd.h>

void *LoadLibrary(const char *path)
{
    void *handle = dlopen(path, RTLD_NOW | RTLD_GLOBAL);
    if (handle == NULL)
    {
        errno = access(path, F_OK) == 0 ? ENOEXEC : ENOENT;
    }
    return handle;
}

void *LoadLibraryA(const char *path)
{
    return LoadLibrary(path);
}
