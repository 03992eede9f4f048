/*
 * Stand-in for the user32 functions the program calls (RegisterHotKey, UnregisterHotKey,
 * GetDC, ReleaseDC, UpdateLayeredWindow, ShowScrollBar). Mono on Linux has no user32, and
 * no hotkey message reaches a window here: the registrations are only recorded, and a
 * WM_HOTKEY is delivered to the window by whoever needs one (a test).
 */
#include "win32.h"

#define MAX_HOTKEYS 256
#define MAX_DCS 256
#define DC_TAG 0xDC1

static struct { HWND hwnd; int id; UINT mods; UINT vk; int used; } hotkeys[MAX_HOTKEYS];
static struct { HWND hwnd; int used; } dcs[MAX_DCS];

/* Refused when the window already has a hotkey with that id, or when that key with those
   modifiers is already taken. */
EXPORT BOOL RegisterHotKey(HWND hwnd, int id, UINT mods, UINT vk)
{
    int free_slot = -1;
    for (int i = 0; i < MAX_HOTKEYS; i++)
    {
        if (!hotkeys[i].used)
        {
            if (free_slot < 0) free_slot = i;
        }
        else if ((hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
                 || (hotkeys[i].mods == mods && hotkeys[i].vk == vk))
            return FALSE;
    }
    if (free_slot < 0)
        return FALSE;
    hotkeys[free_slot].hwnd = hwnd;
    hotkeys[free_slot].id = id;
    hotkeys[free_slot].mods = mods;
    hotkeys[free_slot].vk = vk;
    hotkeys[free_slot].used = 1;
    return TRUE;
}

/* FALSE when the window has no hotkey with that id. */
EXPORT BOOL UnregisterHotKey(HWND hwnd, int id)
{
    for (int i = 0; i < MAX_HOTKEYS; i++)
        if (hotkeys[i].used && hotkeys[i].hwnd == hwnd && hotkeys[i].id == id)
        {
            hotkeys[i].used = 0;
            return TRUE;
        }
    return FALSE;
}

/* A device context of the window (the screen for NULL), held until ReleaseDC. */
EXPORT HDC GetDC(HWND hwnd)
{
    for (int i = 0; i < MAX_DCS; i++)
        if (!dcs[i].used)
        {
            dcs[i].used = 1;
            dcs[i].hwnd = hwnd;
            return MAKE_HANDLE(DC_TAG, i);
        }
    return NULL;
}

/* 1 when the DC was handed out for that window, 0 otherwise. */
EXPORT int ReleaseDC(HWND hwnd, HDC hdc)
{
    long i = HANDLE_INDEX(DC_TAG, hdc);
    if (i < 0 || i >= MAX_DCS || !dcs[i].used || dcs[i].hwnd != hwnd)
        return 0;
    dcs[i].used = 0;
    return 1;
}

/* The window system here draws no layered windows: the update is accepted. */
EXPORT BOOL UpdateLayeredWindow(HWND hwnd, HDC hdcDst, POINT *pptDst, SIZE *psize, HDC hdcSrc,
                                POINT *pptSrc, COLORREF crKey, BLENDFUNCTION *pblend, DWORD dwFlags)
{
    return TRUE;
}

/* Mono's controls draw their own scroll bars; the request is accepted. */
EXPORT BOOL ShowScrollBar(HWND hwnd, int bar, BOOL show)
{
    return TRUE;
}
