/* Shared by the stand-ins for Windows' DLLs in this folder. REPORT formats a line naming a call
   and its arguments, and writes it to standard error only when it differs from that call's last
   line, so that a timer's repeated calls do not flood the output. */
#include <stdio.h>
#include <string.h>

#define REPORT(...) do { \
        static char last[256]; \
        char line[256]; \
        snprintf(line, sizeof line, __VA_ARGS__); \
        if (strcmp(line, last) != 0) { \
            strcpy(last, line); \
            fprintf(stderr, "%s\n", line); \
        } \
    } while (0)
