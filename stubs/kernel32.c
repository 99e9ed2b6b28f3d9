/* Stand-in for the Windows call GetVolumeInformation of kernel32.dll, which frmPrint uses to read
 * the volume serial of drive C. Built into libkernel32.so and loaded with LD_PRELOAD: Mono maps
 * kernel32.dll to its own process, so this preloaded symbol is the one found. It reports the
 * serial of the root file system (statvfs of "/", its f_fsid) and returns 1, or 0 on failure. */
#include <sys/statvfs.h>

int GetVolumeInformation(const char *root, char *name, int nameSize, int *serial,
                         int maxComponent, int flags, char *fsName, int fsNameSize)
{
    struct statvfs st;
    if (statvfs("/", &st) != 0)
        return 0;
    if (serial)
        *serial = (int)st.f_fsid;
    return 1;
}
