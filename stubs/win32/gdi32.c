/*
 * Stand-in for the gdi32 functions PerPixelAlphaBlendForm calls (CreateCompatibleDC,
 * SelectObject, DeleteObject, DeleteDC). Mono on Linux has no gdi32 (it maps the name to
 * libgdiplus, which lacks these; App.config maps it here). Memory DCs are handed out with
 * a default bitmap selected, as on Windows; SelectObject returns what the DC held before.
 * The bitmap the program selects comes from Bitmap.GetHbitmap, which under Mono is a GDI+
 * copy of the image: DeleteObject frees that copy, as it frees the bitmap on Windows.
 */
#include <dlfcn.h>
#include "win32.h"

#define MAX_DCS 256
#define MAX_OBJECTS 256
#define DC_TAG 0xDC2
#define OBJ_TAG 0x0B1

/* The stock 1x1 bitmap every new memory DC holds; it is never deleted. */
#define DEFAULT_BITMAP MAKE_HANDLE(OBJ_TAG, MAX_OBJECTS)

static struct { HGDIOBJ selected; int used; } dcs[MAX_DCS];
/* The objects the DCs have been given, until DeleteObject. */
static HGDIOBJ objects[MAX_OBJECTS];

static long dc_index(HDC hdc)
{
    long i = HANDLE_INDEX(DC_TAG, hdc);
    return i >= 0 && i < MAX_DCS && dcs[i].used ? i : -1;
}

EXPORT HDC CreateCompatibleDC(HDC hdc)
{
    for (int i = 0; i < MAX_DCS; i++)
        if (!dcs[i].used)
        {
            dcs[i].used = 1;
            dcs[i].selected = DEFAULT_BITMAP;
            return MAKE_HANDLE(DC_TAG, i);
        }
    return NULL;
}

/* The object the DC held before; NULL for an unknown DC or a NULL object. */
EXPORT HGDIOBJ SelectObject(HDC hdc, HGDIOBJ obj)
{
    long i = dc_index(hdc);
    int known = obj == DEFAULT_BITMAP, free_slot = -1;
    if (i < 0 || obj == NULL)
        return NULL;
    for (int k = 0; k < MAX_OBJECTS && !known; k++)
    {
        if (objects[k] == obj) known = 1;
        else if (objects[k] == NULL && free_slot < 0) free_slot = k;
    }
    if (!known)
    {
        if (free_slot < 0)
            return NULL;
        objects[free_slot] = obj;
    }
    HGDIOBJ old = dcs[i].selected;
    dcs[i].selected = obj;
    return old;
}

static void dispose_gdiplus_image(HGDIOBJ obj)
{
    static int (*dispose)(void *);
    if (!dispose)
    {
        void *lib = dlopen("libgdiplus.so.0", RTLD_LAZY);
        if (lib) dispose = (int (*)(void *))dlsym(lib, "GdipDisposeImage");
    }
    if (dispose) dispose(obj);
}

/* FALSE for an unknown object or one still selected into a DC; the stock bitmap stays. */
EXPORT BOOL DeleteObject(HGDIOBJ obj)
{
    if (obj == DEFAULT_BITMAP)
        return TRUE;
    for (int i = 0; i < MAX_DCS; i++)
        if (dcs[i].used && dcs[i].selected == obj)
            return FALSE;
    for (int k = 0; k < MAX_OBJECTS; k++)
        if (objects[k] == obj)
        {
            objects[k] = NULL;
            dispose_gdiplus_image(obj);
            return TRUE;
        }
    return FALSE;
}

EXPORT BOOL DeleteDC(HDC hdc)
{
    long i = dc_index(hdc);
    if (i < 0)
        return FALSE;
    dcs[i].used = 0;
    return TRUE;
}
