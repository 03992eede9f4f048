/*
 * Stand-in for kernel32's global atom table (GlobalAddAtom, GlobalDeleteAtom), which
 * HotKey uses to make hotkey ids. Mono on Linux has no kernel32. As on Windows, string
 * atoms are numbered from 0xC000, names compare without regard to case, adding the same
 * name again returns the same atom and counts a reference, and the atom goes away when
 * its count falls to 0. Mono marshals the string as UTF-8.
 */
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include "win32.h"

#define MAXATOM_BASE 0xC000
#define ATOM_COUNT 0x4000

static struct { char *name; unsigned refs; } atoms[ATOM_COUNT];

/* ATOM is a WORD on Windows; the C# declarations read and pass it as a uint. */
EXPORT UINT GlobalAddAtom(const char *name)
{
    int free_slot = -1;
    if (name == NULL || *name == 0 || strlen(name) > 255)
        return 0;
    for (int i = 0; i < ATOM_COUNT; i++)
    {
        if (atoms[i].name == NULL)
        {
            if (free_slot < 0) free_slot = i;
        }
        else if (strcasecmp(atoms[i].name, name) == 0)
        {
            atoms[i].refs++;
            return MAXATOM_BASE + i;
        }
    }
    if (free_slot < 0 || (atoms[free_slot].name = strdup(name)) == NULL)
        return 0;
    atoms[free_slot].refs = 1;
    return MAXATOM_BASE + free_slot;
}

/* Returns 0 when done; the atom itself when there is no such atom. */
EXPORT UINT GlobalDeleteAtom(UINT atom)
{
    UINT i = atom - MAXATOM_BASE;
    if (atom < MAXATOM_BASE || i >= ATOM_COUNT || atoms[i].name == NULL)
        return atom;
    if (--atoms[i].refs == 0)
    {
        free(atoms[i].name);
        atoms[i].name = NULL;
    }
    return 0;
}
