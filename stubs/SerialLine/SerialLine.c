/*
 * Stands in for the modem lines of a serial port (RS-232 DTR, RTS, CTS, DSR, DCD, RI) on a
 * pseudo-terminal, which has none: the kernel answers the modem-line ioctls (TIOCMGET, TIOCMSET,
 * TIOCMBIS, TIOCMBIC) on a pseudo-terminal with ENOTTY, and Mono's SerialPort then refuses to open
 * it (Mono 6.8 reads the lines with TIOCMGET and sets RTS and DTR with TIOCMSET). Preloaded
 * (LD_PRELOAD=.../libSerialLine.so), this library answers these on a terminal the kernel refused
 * them for as a serial line with nothing on its input lines does: they succeed, and TIOCMGET reads
 * no line set. Every other call goes to the C library unchanged.
 */
#define _GNU_SOURCE
#include <dlfcn.h>
#include <errno.h>
#include <stdarg.h>
#include <sys/ioctl.h>
#include <termios.h>
#include <unistd.h>

int ioctl(int fd, unsigned long request, ...)
{
    static int (*next)(int, unsigned long, void *);
    va_list args;
    void *arg;
    int result;

    va_start(args, request);
    arg = va_arg(args, void *);
    va_end(args);
    if (!next)
        next = (int (*)(int, unsigned long, void *))dlsym(RTLD_NEXT, "ioctl");
    result = next(fd, request, arg);
    if (result == -1 && errno == ENOTTY && isatty(fd)
        && (request == TIOCMGET || request == TIOCMSET || request == TIOCMBIS || request == TIOCMBIC))
    {
        if (request == TIOCMGET)
            *(int *)arg = 0;
        return 0;
    }
    return result;
}
