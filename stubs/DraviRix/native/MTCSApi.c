/* Stands in for MTCSApi.dll, the driver of the MTCS colorimeter that LightMeterColorimeter
 * uses. The colorimeter opens on MTCSInitSystem and keeps the shift and parameters it is set to.
 * The light on its three colour sensors is named by the environment variable COLORIMETER_LIGHT,
 * their ADC counts "<X> <Y> <Z>" (for example "1000 1000 1000"), looked at on every reading;
 * without it the sensors are dark and read 0. Calls on a closed device fail with -5, "no device". */
#include <stdint.h>
#include <stdio.h>
#include <stdlib.h>
#include <string.h>

#define NO_ERROR 0
#define NO_DEVICE -5

static int opened;
static uint32_t shift;
static int amplitude, tolerance;

int32_t MTCSInitSystem(uint8_t type, int32_t vendor, int32_t product) { opened = 1; return NO_ERROR; }
int32_t MTCSCloseDevice(void) { if (!opened) return NO_DEVICE; opened = 0; return NO_ERROR; }

int32_t MTCSSetShift(int32_t index, uint32_t value)
{
    if (!opened) return NO_DEVICE;
    shift = value;
    return NO_ERROR;
}

int32_t MTCSSetParameter(int32_t index, int32_t ampl, int32_t tol)
{
    if (!opened) return NO_DEVICE;
    amplitude = ampl;
    tolerance = tol;
    return NO_ERROR;
}

/* The caller's buffer holds 15 values. */
int32_t MTCSGetADCAVR2(int32_t index, uint16_t *buffer, int32_t counts)
{
    if (!opened) return NO_DEVICE;
    unsigned x = 0, y = 0, z = 0;
    const char *light = getenv("COLORIMETER_LIGHT");
    if (light) sscanf(light, "%u %u %u", &x, &y, &z);
    memset(buffer, 0, 15 * sizeof(uint16_t));
    /* The three channels' averages are the second to fourth values, where LightMeterColorimeter reads them. */
    buffer[1] = (uint16_t)x;
    buffer[2] = (uint16_t)y;
    buffer[3] = (uint16_t)z;
    return NO_ERROR;
}

int32_t MTCSGetADCSummen(int32_t index, uint16_t *buffer, int32_t counts)
{
    return MTCSGetADCAVR2(index, buffer, counts);
}

void MTCSDllGetVersion(char *buffer) { memcpy(buffer, "0.1", 4); }

int32_t MTCSReadVersion(char *buffer)
{
    if (!opened) return NO_DEVICE;
    memcpy(buffer, "0.1", 4);
    return NO_ERROR;
}
