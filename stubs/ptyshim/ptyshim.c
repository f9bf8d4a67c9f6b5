/*
 * Stand-in for the modem-control lines (DTR, RTS, CTS, DSR, DCD) of a serial port, which a
 * pseudo-terminal lacks. Preloaded into mono (LD_PRELOAD=libptyshim.so) it wraps ioctl: when
 * TIOCMGET, TIOCMSET, TIOCMBIS or TIOCMBIC fail with ENOTTY, the call succeeds on a set of modem
 * bits kept here instead. Mono's SerialPort.Open always sets DTR and RTS, so without this it fails
 * on a pty with "Inappropriate ioctl for device". Every other ioctl goes through unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <stddef.h>
#include <sys/ioctl.h>

static int modem_bits = TIOCM_CTS | TIOCM_DSR | TIOCM_CD;

int ioctl(int fd, unsigned long request, ...)
{
    static int (*real_ioctl)(int, unsigned long, void *);
    va_list ap;
    void *arg;
    int result;

    va_start(ap, request);
    arg = va_arg(ap, void *);
    va_end(ap);

    if (real_ioctl == NULL)
        real_ioctl = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");

    result = real_ioctl(fd, request, arg);
    if (result != -1 || errno != ENOTTY)
        return result;

    switch (request)
    {
    case TIOCMGET:
        *(int *)arg = modem_bits;
        return 0;
    case TIOCMSET:
        modem_bits = *(int *)arg;
        return 0;
    case TIOCMBIS:
        modem_bits |= *(int *)arg;
        return 0;
    case TIOCMBIC:
        modem_bits &= ~*(int *)arg;
        return 0;
    }
    return result;
}
