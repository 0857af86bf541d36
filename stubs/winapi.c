/*
 * Stand-in for the Windows API (kernel32.dll, user32.dll, shell32.dll) on Linux: only the functions that
 * the project calls, each doing the plain work on this system. Built into libkernel32.so, libuser32.so and
 * libshell32.so, which Mono finds on LD_LIBRARY_PATH for DllImport("kernel32.dll") and the others.
 * Strings come as UTF-8 (Mono's marshalling of CharSet.Auto off Windows).
 */
#include <dlfcn.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <string.h>
#include <sys/mman.h>
#include <sys/stat.h>
#include <unistd.h>

#define FILE_MAP_WRITE 0x0002
#define SHGSI_SMALLICON 0x1
#define PixelFormat32bppARGB 0x26200A

/* kernel32 */

void OutputDebugString(const char *text)
{
    fprintf(stderr, "%s\n", text);
}

void *LoadLibraryEx(const char *path, void *file, int flags)
{
    return dlopen(path, RTLD_NOW);
}

/* A named file mapping is the file /dev/shm/NAME; its handle is the descriptor plus one. */
void *OpenFileMapping(unsigned access, int inherit, const char *name)
{
    char path[256];
    snprintf(path, sizeof path, "/%s", name);
    int fd = shm_open(path, (access & FILE_MAP_WRITE) ? O_RDWR : O_RDONLY, 0);
    return fd < 0 ? NULL : (void *)(intptr_t)(fd + 1);
}

/* Views that are mapped now, so that UnmapViewOfFile knows each one's length. */
static struct { void *address; size_t length; } views[64];

void *MapViewOfFile(void *mapping, unsigned access, unsigned offsetHigh, unsigned offsetLow, size_t bytes)
{
    int fd = (int)(intptr_t)mapping - 1;
    struct stat st;
    if (bytes == 0)
        bytes = fstat(fd, &st) == 0 ? (size_t)st.st_size : 0;
    off_t offset = ((off_t)offsetHigh << 32) | offsetLow;
    int protection = (access & FILE_MAP_WRITE) ? PROT_READ | PROT_WRITE : PROT_READ;
    void *address = bytes ? mmap(NULL, bytes, protection, MAP_SHARED, fd, offset) : MAP_FAILED;
    if (address == MAP_FAILED)
        return NULL;
    for (int i = 0; i < 64; i++)
    {
        if (views[i].address == NULL)
        {
            views[i].address = address;
            views[i].length = bytes;
            return address;
        }
    }
    munmap(address, bytes);
    return NULL;
}

int UnmapViewOfFile(void *address)
{
    for (int i = 0; i < 64; i++)
    {
        if (address != NULL && views[i].address == address)
        {
            views[i].address = NULL;
            return munmap(address, views[i].length) == 0;
        }
    }
    return 0;
}

/* user32 */

/* The same string gives the same id in 0xC000-0xFFFF in every process (an FNV-1a hash). */
unsigned RegisterWindowMessage(const char *text)
{
    uint32_t hash = 2166136261u;
    for (; *text; text++)
        hash = (hash ^ (unsigned char)*text) * 16777619u;
    return 0xC000 + hash % 0x4000;
}

int SetProcessDPIAware(void)
{
    return 1;
}

/* No other process's window is reachable here. */
intptr_t SendMessage(void *window, int message, int wParam, int lParam)
{
    return 0;
}

/* shell32 and user32 icons: under Mono an HICON is a libgdiplus bitmap. */

static void *gdiplus(const char *name)
{
    void *library = dlopen("libgdiplus.so.0", RTLD_NOW);
    return library ? dlsym(library, name) : NULL;
}

typedef struct
{
    unsigned cbSize;
    void *hIcon;
    int iSysImageIndex;
    int iIcon;
    uint16_t szPath[260];
} SHSTOCKICONINFO;

/* A blank icon of the asked size: 16 pixels small, 32 large. */
int SHGetStockIconInfo(unsigned id, unsigned flags, SHSTOCKICONINFO *info)
{
    struct { unsigned version; void *callback; int noThread, noCodecs; } input = { 1, NULL, 0, 0 };
    uintptr_t token;
    int (*startup)(uintptr_t *, void *, void *) = gdiplus("GdiplusStartup");
    int (*create)(int, int, int, int, void *, void **) = gdiplus("GdipCreateBitmapFromScan0");
    int size = (flags & SHGSI_SMALLICON) ? 16 : 32;
    info->hIcon = NULL;
    if (!startup || !create || startup(&token, &input, NULL) != 0 ||
        create(size, size, 0, PixelFormat32bppARGB, NULL, &info->hIcon) != 0)
        return 0x80004005; /* E_FAIL */
    info->iSysImageIndex = info->iIcon = 0;
    info->szPath[0] = 0;
    return 0;
}

int DestroyIcon(void *icon)
{
    int (*dispose)(void *) = gdiplus("GdipDisposeImage");
    return dispose && dispose(icon) == 0;
}
