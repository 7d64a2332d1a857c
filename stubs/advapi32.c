/*
 * Stand-in for the registry functions of Windows' advapi32.dll that RegistryWOW6432 imports
 * (RegOpenKeyEx, RegQueryValueEx, RegCloseKey), for running TeldeVik under Mono. It reads the
 * folder store of Mono's Microsoft.Win32.Registry: LocalMachine under MONO_REGISTRY_PATH (else
 * /etc/mono/registry), CurrentUser under ~/.mono/registry. A key is a folder, its path in lower
 * case; its values are in the folder's values.xml. The 32-bit and 64-bit views read the one store.
 * The build makes it libAdvapi32.so and libadvapi32.so beside TeldeVik.exe.
 */
#include <ctype.h>
#include <fcntl.h>
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <unistd.h>

#define ERROR_SUCCESS 0
#define ERROR_FILE_NOT_FOUND 2
#define HKEY_CURRENT_USER 0x80000001u
#define HKEY_LOCAL_MACHINE 0x80000002u

/* An open key's handle is a descriptor of its folder. Being the process's, it holds in both
   copies of this library that Mono loads, one for each spelling of the name. */

static int root_folder(uintptr_t hive, char *out, size_t size)
{
    const char *store;
    if (hive == HKEY_LOCAL_MACHINE) {
        store = getenv("MONO_REGISTRY_PATH");
        snprintf(out, size, "%s/LocalMachine", store ? store : "/etc/mono/registry");
        return 1;
    }
    if (hive == HKEY_CURRENT_USER) {
        store = getenv("HOME");
        snprintf(out, size, "%s/.mono/registry/CurrentUser", store ? store : "");
        return 1;
    }
    return 0;
}

unsigned int RegOpenKeyEx(uintptr_t hKey, const char *lpSubKey, unsigned int ulOptions, int samDesired, int *phkResult)
{
    char path[4096];
    size_t len;
    int i;

    *phkResult = 0;
    if (!root_folder(hKey, path, sizeof(path)))
        return ERROR_FILE_NOT_FOUND;
    len = strlen(path);
    snprintf(path + len, sizeof(path) - len, "/%s", lpSubKey ? lpSubKey : "");
    for (i = (int)len; path[i]; i++)
        path[i] = path[i] == '\\' ? '/' : (char)tolower((unsigned char)path[i]);
    *phkResult = open(path, O_RDONLY | O_DIRECTORY);
    if (*phkResult < 0) {
        *phkResult = 0;
        return ERROR_FILE_NOT_FOUND;
    }
    return ERROR_SUCCESS;
}

unsigned int RegCloseKey(int hKey)
{
    return close(hKey) == 0 ? ERROR_SUCCESS : ERROR_FILE_NOT_FOUND;
}

/* Copies XML text up to the terminator, turning the entities of values.xml back into characters. */
static const char *read_xml_text(const char *p, char terminator, char *out, size_t size)
{
    static const char *entities[][2] = { { "&amp;", "&" }, { "&lt;", "<" }, { "&gt;", ">" }, { "&quot;", "\"" }, { "&apos;", "'" } };
    size_t n = 0, e;
    while (*p && *p != terminator) {
        char c = *p++;
        if (c == '&') {
            for (e = 0; e < sizeof(entities) / sizeof(entities[0]); e++) {
                size_t elen = strlen(entities[e][0]);
                if (strncmp(p - 1, entities[e][0], elen) == 0) {
                    c = entities[e][1][0];
                    p += elen - 1;
                    break;
                }
            }
        }
        if (n + 1 < size)
            out[n++] = c;
    }
    out[n] = '\0';
    return p;
}

int RegQueryValueEx(int hKey, const char *lpValueName, int lpReserved, unsigned int *lpType, char *lpData, unsigned int *lpcbData)
{
    char name[1024];
    char *xml, *text;
    const char *p;
    FILE *file;
    long size;
    int fd, found = 0;

    fd = openat(hKey, "values.xml", O_RDONLY);
    file = fd < 0 ? NULL : fdopen(fd, "rb");
    if (file == NULL)
        return ERROR_FILE_NOT_FOUND;
    fseek(file, 0, SEEK_END);
    size = ftell(file);
    fseek(file, 0, SEEK_SET);
    xml = malloc(size + 1);
    xml[fread(xml, 1, size, file)] = '\0';
    fclose(file);
    text = malloc(size + 1);

    /* Each value is written as <value name="..." type="...">text</value>. */
    for (p = strstr(xml, "<value name=\""); p != NULL && !found; p = strstr(p, "<value name=\"")) {
        p = read_xml_text(p + strlen("<value name=\""), '"', name, sizeof(name));
        p = strchr(p, '>');
        if (p == NULL)
            break;
        p = read_xml_text(p + 1, '<', text, size + 1);
        if (strcasecmp(name, lpValueName ? lpValueName : "") == 0) {
            found = 1;
            if (*lpcbData > 0) {
                strncpy(lpData, text, *lpcbData - 1);
                lpData[*lpcbData - 1] = '\0';
            }
            *lpcbData = (unsigned int)strlen(text) + 1;
        }
    }
    free(text);
    free(xml);
    return found ? ERROR_SUCCESS : ERROR_FILE_NOT_FOUND;
}
