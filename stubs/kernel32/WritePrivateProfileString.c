/*
 * Stand-in for the kernel32 INI call WritePrivateProfileString, which the POS updater (018) makes
 * through P/Invoke (Global.SetLocalSysParam) to stamp JalviNo.CalteNo.Pos.ini. Compiled together
 * with kernel32.c into libkernel32.so. Like Windows: the file and the section are created when
 * missing, a key already there (matched without regard to case) gets the new value in place, a new
 * key goes at the end of its section. Backslashes in the path are read as '/'. Returns 1, or 0 when
 * the file cannot be written.
 */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <ctype.h>

static int same_name(const char *from, const char *to, const char *name)
{
    size_t n;
    while (from < to && isspace((unsigned char)*from)) from++;
    while (to > from && isspace((unsigned char)to[-1])) to--;
    n = strlen(name);
    return (size_t)(to - from) == n && strncasecmp(from, name, n) == 0;
}

long WritePrivateProfileString(const char *section, const char *key, const char *value,
                               const char *filePath)
{
    char path[4096], line[1024];
    char *out = NULL, *p;
    size_t outLen = 0;
    int inSection = 0, done = 0;
    FILE *f, *mem;

    strncpy(path, filePath ? filePath : "", sizeof(path) - 1);
    path[sizeof(path) - 1] = '\0';
    for (p = path; *p; p++)
        if (*p == '\\') *p = '/';

    mem = open_memstream(&out, &outLen);
    if (mem == NULL) return 0;
    f = fopen(path, "r");
    if (f != NULL)
    {
        while (fgets(line, sizeof(line), f) != NULL)
        {
            char *s = line, *eq;
            while (isspace((unsigned char)*s)) s++;
            if (*s == '[')
            {
                char *end = strchr(s, ']');
                if (inSection && !done)
                {
                    fprintf(mem, "%s=%s\n", key, value);
                    done = 1;
                }
                inSection = end != NULL && same_name(s + 1, end, section);
            }
            else if (inSection && !done && *s != ';' && (eq = strchr(s, '=')) != NULL && same_name(s, eq, key))
            {
                fprintf(mem, "%s=%s\n", key, value);
                done = 1;
                continue;
            }
            fputs(line, mem);
            if (line[strlen(line) - 1] != '\n') fputc('\n', mem);
        }
        fclose(f);
    }
    if (!done)
    {
        if (!inSection) fprintf(mem, "[%s]\n", section);
        fprintf(mem, "%s=%s\n", key, value);
    }
    fclose(mem);

    f = fopen(path, "w");
    if (f == NULL)
    {
        free(out);
        return 0;
    }
    fwrite(out, 1, outLen, f);
    fclose(f);
    free(out);
    return 1;
}
