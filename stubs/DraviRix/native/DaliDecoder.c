/* Stands in for DaliDecoder.dll, the native DALI decoder that DaliDecoderInterface calls.
 * Each state machine decodes the Manchester edges of a DALI bus into frames. An edge comes with
 * Dali_Edge_Event_Export, each clock tick between edges with Dali_Clk_Event_Export, and the time
 * a level lasted is counted in ticks against the limits of Dali_Set_Params_Export: te limits one
 * half bit, 2te two, and the bus high for stopCondition ticks ends the frame. A bit is two half
 * bits, low-high a 1 and high-low a 0; a frame starts with the start bit 1 and its bits go out
 * most significant first. Frames, bytes and errors go back through the callbacks of
 * Dali_Init_Export. */
#include <stdint.h>

#define DECODERS 16

enum { EV_START_OF_FRAME, EV_END_OF_FRAME, EV_ERROR, EV_END_OF_ERROR_FRAME, EV_DATA_BYTE };
enum { NO_ERROR, STARTBIT_ERROR, SHORT_HIGH, LONG_HIGH, HIGH_BETWEEN, SHORT_LOW, LONG_LOW, LOW_BETWEEN };
enum { IDLE, FRAME, ERROR_FRAME };

typedef void (*event_func)(uint32_t sm, int32_t event, uint32_t byte_index, uint32_t data, uint32_t bits);
typedef void (*error_func)(uint32_t sm, int32_t error, uint32_t bit_position);
typedef void (*log_func)(const char *s);

typedef struct {
    event_func on_event;
    error_func on_error;
    uint32_t te, min_te, max_te, min_2te, max_2te, stop;
    int state, level;       /* level since the last edge: 1 high, 0 low */
    uint32_t ticks;         /* clock ticks since the last edge */
    int halves, first_half; /* half bits of the bit under way, and the level of its first half */
    uint32_t bits, byte, byte_bits, byte_index;
} decoder;

static decoder decoders[DECODERS];
static log_func log_sink;

int32_t Dali_NumberOfDecoders(void) { return DECODERS; }

int32_t Dali_SetLog_Export(log_func f) { log_sink = f; return 0; }

int32_t Dali_Init_Export(uint32_t sm, event_func on_event, error_func on_error)
{
    if (sm >= DECODERS) return -1;
    decoders[sm].on_event = on_event;
    decoders[sm].on_error = on_error;
    decoders[sm].state = IDLE;
    decoders[sm].level = 1;
    return 0;
}

int32_t Dali_Set_Params_Export(uint32_t sm, uint32_t te, uint32_t min_te, uint32_t max_te, uint32_t min_2te, uint32_t max_2te, uint32_t stop)
{
    if (sm >= DECODERS) return -1;
    decoder *d = &decoders[sm];
    d->te = te; d->min_te = min_te; d->max_te = max_te; d->min_2te = min_2te; d->max_2te = max_2te; d->stop = stop;
    return 0;
}

int32_t Dali_Get_Params_Export(uint32_t sm, uint32_t *te, uint32_t *min_te, uint32_t *max_te, uint32_t *min_2te, uint32_t *max_2te, uint32_t *stop)
{
    if (sm >= DECODERS) return -1;
    decoder *d = &decoders[sm];
    *te = d->te; *min_te = d->min_te; *max_te = d->max_te; *min_2te = d->min_2te; *max_2te = d->max_2te; *stop = d->stop;
    return 0;
}

static void error(decoder *d, uint32_t sm, int code)
{
    d->state = ERROR_FRAME;
    d->on_error(sm, code, d->bits);
    d->on_event(sm, EV_ERROR, d->byte_index, 0, 0);
}

/* Adds a half bit of the given level; returns 0 when it breaks the frame. */
static int half_bit(decoder *d, uint32_t sm, int level)
{
    if (d->halves == 0) {
        d->first_half = level;
        d->halves = 1;
        return 1;
    }
    d->halves = 0;
    if (d->first_half == level) {
        error(d, sm, d->bits == 0 ? STARTBIT_ERROR : level ? LONG_HIGH : LONG_LOW);
        return 0;
    }
    if (d->bits++ == 0) return 1; /* the start bit */
    d->byte = (d->byte << 1) | (uint32_t)level;
    if (++d->byte_bits == 8) {
        d->on_event(sm, EV_DATA_BYTE, d->byte_index++, d->byte, 8);
        d->byte = d->byte_bits = 0;
    }
    return 1;
}

int32_t Dali_Edge_Event_Export(uint32_t sm, uint32_t rising)
{
    if (sm >= DECODERS) return -1;
    decoder *d = &decoders[sm];
    int before = d->level;
    uint32_t t = d->ticks, halves = 0;
    int code = NO_ERROR;
    d->level = rising ? 1 : 0;
    d->ticks = 0;
    if (d->state == IDLE) {
        if (!rising) {
            d->state = FRAME;
            d->halves = 0;
            d->bits = d->byte = d->byte_bits = d->byte_index = 0;
            d->on_event(sm, EV_START_OF_FRAME, 0, 0, 0);
        }
        return 0;
    }
    if (d->state != FRAME || before == d->level) return 0;
    if (t < d->min_te) code = before ? SHORT_HIGH : SHORT_LOW;
    else if (t <= d->max_te) halves = 1;
    else if (t < d->min_2te) code = before ? HIGH_BETWEEN : LOW_BETWEEN;
    else if (t <= d->max_2te) halves = 2;
    else code = before ? LONG_HIGH : LONG_LOW;
    if (code != NO_ERROR) error(d, sm, code);
    while (halves-- > 0 && half_bit(d, sm, before)) ;
    return 0;
}

int32_t Dali_Clk_Event_Export(uint32_t sm)
{
    if (sm >= DECODERS) return -1;
    decoder *d = &decoders[sm];
    if (d->state == IDLE || ++d->ticks < d->stop || !d->level) return 0;
    if (d->state == ERROR_FRAME) {
        d->state = IDLE;
        d->on_event(sm, EV_END_OF_ERROR_FRAME, d->byte_index, 0, 0);
        return 0;
    }
    if (d->halves) half_bit(d, sm, 1); /* a last 1 ends in the idle level */
    if (d->byte_bits) d->on_event(sm, EV_DATA_BYTE, d->byte_index, d->byte, d->byte_bits);
    d->state = IDLE;
    d->on_event(sm, EV_END_OF_FRAME, d->byte_index, 0, 0);
    return 0;
}
