/*
 * Stand-in for the kernel32 INI call GetPrivateProfileString that GarriVio (002) makes through
 * P/Invoke (Win32Uility) to read inventorymachin.ini. Built as libkernel32.so, which Mono loads
 * for DllImport("kernel32") on Linux. Reads the INI file like Windows does: sections and keys
 * match without regard to case, spaces around names and values are dropped, a missing file,
 * section or key gives the default. Backslashes in the path are read as '/'.
 */
#include <stdio.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static char *trim(char *s)
{
    char *e;
    while (isspace((unsigned char)*s)) s++;
    e = s + strlen(s);
    while (e > s && isspace((unsigned char)e[-1])) *--e = '\0';
    return s;
}

static long copy_out(const char *value, char *retVal, int size)
{
    size_t n;
    if (size <= 0) return 0;
    n = strlen(value);
    if (n > (size_t)size - 1) n = size - 1;
    memcpy(retVal, value, n);
    retVal[n] = '\0';
    return (long)n;
}

long GetPrivateProfileString(const char *section, const char *key, const char *def,
                             char *retVal, int size, const char *filePath)
{
    char path[4096], line[1024];
    char *p, *eq, *name;
    int inSection = 0;
    FILE *f;

    strncpy(path, filePath ? filePath : "", sizeof(path) - 1);
    path[sizeof(path) - 1] = '\0';
    for (p = path; *p; p++)
        if (*p == '\\') *p = '/';

    f = fopen(path, "r");
    if (f != NULL)
    {
        while (fgets(line, sizeof(line), f) != NULL)
        {
            p = trim(line);
            if (*p == '[')
            {
                char *end = strchr(p, ']');
                if (end) *end = '\0';
                inSection = strcasecmp(trim(p + 1), section) == 0;
                continue;
            }
            if (!inSection || *p == ';' || (eq = strchr(p, '=')) == NULL)
                continue;
            *eq = '\0';
            name = trim(p);
            if (strcasecmp(name, key) == 0)
            {
                long n = copy_out(trim(eq + 1), retVal, size);
                fclose(f);
                return n;
            }
        }
        fclose(f);
    }
    return copy_out(def ? def : "", retVal, size);
}
