/* Stands in for K8061.dll, the driver of the Velleman K8061 USB I/O cards that VellemanK8061
 * uses. Eight cards (addresses 0-7) answer once OpenDevice has run; each keeps the digital and
 * analog output values it is set to. Each card sits in a loopback harness: every input is wired to
 * the output of the same number, so a digital input reads its output and an analog input (10 bits)
 * the voltage of its 8-bit output. */
#include <stdint.h>

#define CARDS 8

static int opened;
static uint8_t digital_out[CARDS];
static uint8_t analog_out[CARDS][8];

int32_t OpenDevice(void) { opened = 1; return 0; }
void CloseDevices(void) { opened = 0; }
uint8_t Connected(uint8_t card) { return opened && card < CARDS; }

void SetDigitalChannel(uint8_t card, uint8_t channel)
{
    if (card < CARDS && channel >= 1 && channel <= 8) digital_out[card] |= (uint8_t)(1 << (channel - 1));
}

void ClearDigitalChannel(uint8_t card, uint8_t channel)
{
    if (card < CARDS && channel >= 1 && channel <= 8) digital_out[card] &= (uint8_t)~(1 << (channel - 1));
}

uint8_t ReadBackDigitalOut(uint8_t card) { return card < CARDS ? digital_out[card] : 0; }

void OutputAnalogChannel(uint8_t card, uint8_t channel, uint8_t data)
{
    if (card < CARDS && channel >= 1 && channel <= 8) analog_out[card][channel - 1] = data;
}

void ReadAllAnalog(uint8_t card, uint32_t *buffer)
{
    for (int i = 0; i < 8; i++) buffer[i] = card < CARDS ? analog_out[card][i] * 1023u / 255u : 0;
}

int32_t ReadDigitalChannel(uint8_t card, uint8_t channel)
{
    return card < CARDS && channel >= 1 && channel <= 8 && (digital_out[card] >> (channel - 1) & 1);
}
