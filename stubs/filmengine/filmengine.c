/* Stand-in for the FilmPack plug-in's native film engine (FilmPackEngine.so, loaded by
 * FilmPackPlugin.Plugin through ExecuteDLLFunction). It exports only the functions the plug-in
 * calls, with the signatures of ExecuteDLLFunction's delegates (a C# bool passed by value or
 * returned is a 4-byte int here; a bool* is one byte).
 *
 * Done for real: images as three RGB planes of 8 or 16 bits (stride in bytes), loaded from and
 * saved to JPEG (libjpeg, quality from the caller, software name in a COM marker) and TIFF
 * (libtiff, LZW or uncompressed, 8 or 16 bits, TIFFTAG_SOFTWARE), size/info, 8-bit BGRA
 * interlaced copies, scale, clone and quarter-turn rotations.
 * Plain stand-ins: the film renderer (grey for black and white, a tint for toning, simple
 * contrast and saturation curves, a small per-rendition curve, deterministic grain noise);
 * colour management is identity; the licence exports always say "not authorized" and
 * Activate/Deactivate change nothing. */
#include <stdio.h>
#include <stdlib.h>
#include <string.h>
#include <strings.h>
#include <stdint.h>
#include <setjmp.h>
#include <math.h>
#include <jpeglib.h>
#include <tiffio.h>

/* ---- image ------------------------------------------------------------------------------ */

typedef struct
{
    int width, height, stride, is16;
    unsigned char *plane[3];
    char *software;
} LImage;

static LImage *image_new(int w, int h, int is16)
{
    LImage *img;
    int i;
    if (w <= 0 || h <= 0)
        return NULL;
    img = calloc(1, sizeof(LImage));
    if (img == NULL)
        return NULL;
    img->width = w;
    img->height = h;
    img->is16 = is16 ? 1 : 0;
    img->stride = ((w * (is16 ? 2 : 1)) + 3) & ~3;
    for (i = 0; i < 3; i++)
    {
        img->plane[i] = calloc((size_t)img->stride, (size_t)h);
        if (img->plane[i] == NULL)
        {
            while (i-- > 0)
                free(img->plane[i]);
            free(img);
            return NULL;
        }
    }
    return img;
}

static void image_free(LImage *img)
{
    int i;
    if (img == NULL)
        return;
    for (i = 0; i < 3; i++)
        free(img->plane[i]);
    free(img->software);
    free(img);
}

/* sample c of pixel (x, y), as 16 bits */
static unsigned get16(const LImage *img, int c, int x, int y)
{
    const unsigned char *row = img->plane[c] + (size_t)y * img->stride;
    return img->is16 ? ((const uint16_t *)row)[x] : row[x] * 257u;
}

static void set16(LImage *img, int c, int x, int y, unsigned v)
{
    unsigned char *row = img->plane[c] + (size_t)y * img->stride;
    if (img->is16)
        ((uint16_t *)row)[x] = (uint16_t)v;
    else
        row[x] = (unsigned char)(v >> 8);
}

static void copy_pixel(const LImage *src, int sx, int sy, LImage *dst, int dx, int dy)
{
    int c;
    if (src->is16 == dst->is16 && !src->is16)
    {
        for (c = 0; c < 3; c++)
            dst->plane[c][(size_t)dy * dst->stride + dx] = src->plane[c][(size_t)sy * src->stride + sx];
        return;
    }
    for (c = 0; c < 3; c++)
        set16(dst, c, dx, dy, get16(src, c, sx, sy));
}

/* UTF-16 (as AcceptImageFormat and SaveBGRA64BitsToTIFF16Bits receive names) to UTF-8 */
static char *utf16_to_utf8(const uint16_t *s)
{
    size_t n = 0, i, o = 0;
    char *out;
    if (s == NULL)
        return NULL;
    while (s[n])
        n++;
    out = malloc(n * 3 + 1);
    if (out == NULL)
        return NULL;
    for (i = 0; i < n; i++)
    {
        uint32_t cp = s[i];
        if (cp >= 0xD800 && cp < 0xDC00 && i + 1 < n && s[i + 1] >= 0xDC00 && s[i + 1] < 0xE000)
        {
            cp = 0x10000 + ((cp - 0xD800) << 10) + (s[i + 1] - 0xDC00);
            i++;
        }
        if (cp < 0x80)
            out[o++] = (char)cp;
        else if (cp < 0x800)
        {
            out[o++] = (char)(0xC0 | (cp >> 6));
            out[o++] = (char)(0x80 | (cp & 0x3F));
        }
        else if (cp < 0x10000)
        {
            out[o++] = (char)(0xE0 | (cp >> 12));
            out[o++] = (char)(0x80 | ((cp >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (cp & 0x3F));
        }
        else
        {
            out = realloc(out, n * 3 + 2 + o);
            out[o++] = (char)(0xF0 | (cp >> 18));
            out[o++] = (char)(0x80 | ((cp >> 12) & 0x3F));
            out[o++] = (char)(0x80 | ((cp >> 6) & 0x3F));
            out[o++] = (char)(0x80 | (cp & 0x3F));
        }
    }
    out[o] = 0;
    return out;
}

enum { FMT_UNKNOWN, FMT_JPEG, FMT_TIFF };

static int format_by_content(const char *name)
{
    unsigned char m[4];
    FILE *f = fopen(name, "rb");
    size_t n;
    if (f == NULL)
        return FMT_UNKNOWN;
    n = fread(m, 1, 4, f);
    fclose(f);
    if (n >= 3 && m[0] == 0xFF && m[1] == 0xD8 && m[2] == 0xFF)
        return FMT_JPEG;
    if (n == 4 && ((m[0] == 'I' && m[1] == 'I' && m[2] == 42 && m[3] == 0) ||
                   (m[0] == 'M' && m[1] == 'M' && m[2] == 0 && m[3] == 42)))
        return FMT_TIFF;
    return FMT_UNKNOWN;
}

static int format_by_extension(const char *name)
{
    const char *dot = strrchr(name, '.');
    if (dot == NULL || strchr(dot, '/') != NULL)
        return FMT_UNKNOWN;
    if (strcasecmp(dot, ".jpg") == 0 || strcasecmp(dot, ".jpeg") == 0)
        return FMT_JPEG;
    if (strcasecmp(dot, ".tif") == 0 || strcasecmp(dot, ".tiff") == 0)
        return FMT_TIFF;
    return FMT_UNKNOWN;
}

/* ---- JPEG ------------------------------------------------------------------------------- */

typedef struct
{
    struct jpeg_error_mgr pub;
    jmp_buf jump;
} JpegError;

static void jpeg_fail(j_common_ptr cinfo)
{
    longjmp(((JpegError *)cinfo->err)->jump, 1);
}

static void jpeg_quiet(j_common_ptr cinfo)
{
    (void)cinfo;
}

static LImage *load_jpeg(const char *name)
{
    struct jpeg_decompress_struct cinfo;
    JpegError jerr;
    LImage *volatile img = NULL;
    unsigned char *volatile line = NULL;
    FILE *f = fopen(name, "rb");
    if (f == NULL)
        return NULL;
    cinfo.err = jpeg_std_error(&jerr.pub);
    jerr.pub.error_exit = jpeg_fail;
    jerr.pub.output_message = jpeg_quiet;
    if (setjmp(jerr.jump))
    {
        jpeg_destroy_decompress(&cinfo);
        fclose(f);
        free(line);
        image_free(img);
        return NULL;
    }
    jpeg_create_decompress(&cinfo);
    jpeg_stdio_src(&cinfo, f);
    jpeg_read_header(&cinfo, TRUE);
    cinfo.out_color_space = JCS_RGB;
    jpeg_start_decompress(&cinfo);
    img = image_new((int)cinfo.output_width, (int)cinfo.output_height, 0);
    line = malloc((size_t)cinfo.output_width * 3);
    if (img == NULL || line == NULL)
        longjmp(jerr.jump, 1);
    while (cinfo.output_scanline < cinfo.output_height)
    {
        int y = (int)cinfo.output_scanline, x;
        JSAMPROW row = line;
        jpeg_read_scanlines(&cinfo, &row, 1);
        for (x = 0; x < img->width; x++)
        {
            img->plane[0][(size_t)y * img->stride + x] = line[x * 3];
            img->plane[1][(size_t)y * img->stride + x] = line[x * 3 + 1];
            img->plane[2][(size_t)y * img->stride + x] = line[x * 3 + 2];
        }
    }
    jpeg_finish_decompress(&cinfo);
    jpeg_destroy_decompress(&cinfo);
    fclose(f);
    free(line);
    return img;
}

static int save_jpeg(const LImage *img, const char *name, int quality)
{
    struct jpeg_compress_struct cinfo;
    JpegError jerr;
    unsigned char *volatile line = NULL;
    FILE *f = fopen(name, "wb");
    int y, x;
    if (f == NULL)
        return 0;
    if (quality < 1)
        quality = 1;
    if (quality > 100)
        quality = 100;
    cinfo.err = jpeg_std_error(&jerr.pub);
    jerr.pub.error_exit = jpeg_fail;
    jerr.pub.output_message = jpeg_quiet;
    if (setjmp(jerr.jump))
    {
        jpeg_destroy_compress(&cinfo);
        fclose(f);
        free(line);
        remove(name);
        return 0;
    }
    jpeg_create_compress(&cinfo);
    jpeg_stdio_dest(&cinfo, f);
    cinfo.image_width = (JDIMENSION)img->width;
    cinfo.image_height = (JDIMENSION)img->height;
    cinfo.input_components = 3;
    cinfo.in_color_space = JCS_RGB;
    jpeg_set_defaults(&cinfo);
    jpeg_set_quality(&cinfo, quality, TRUE);
    jpeg_start_compress(&cinfo, TRUE);
    if (img->software != NULL)
        jpeg_write_marker(&cinfo, JPEG_COM, (const JOCTET *)img->software, (unsigned)strlen(img->software));
    line = malloc((size_t)img->width * 3);
    if (line == NULL)
        longjmp(jerr.jump, 1);
    for (y = 0; y < img->height; y++)
    {
        JSAMPROW row = line;
        for (x = 0; x < img->width; x++)
        {
            line[x * 3] = (unsigned char)(get16(img, 0, x, y) >> 8);
            line[x * 3 + 1] = (unsigned char)(get16(img, 1, x, y) >> 8);
            line[x * 3 + 2] = (unsigned char)(get16(img, 2, x, y) >> 8);
        }
        jpeg_write_scanlines(&cinfo, &row, 1);
    }
    jpeg_finish_compress(&cinfo);
    jpeg_destroy_compress(&cinfo);
    free(line);
    return fclose(f) == 0;
}

/* ---- TIFF ------------------------------------------------------------------------------- */

static LImage *load_tiff(const char *name)
{
    TIFF *tif;
    uint32_t w = 0, h = 0;
    uint16_t bps = 8, spp = 1, photo = 0, planar = PLANARCONFIG_CONTIG;
    LImage *img = NULL;
    tif = TIFFOpen(name, "r");
    if (tif == NULL)
        return NULL;
    TIFFGetField(tif, TIFFTAG_IMAGEWIDTH, &w);
    TIFFGetField(tif, TIFFTAG_IMAGELENGTH, &h);
    TIFFGetFieldDefaulted(tif, TIFFTAG_BITSPERSAMPLE, &bps);
    TIFFGetFieldDefaulted(tif, TIFFTAG_SAMPLESPERPIXEL, &spp);
    TIFFGetFieldDefaulted(tif, TIFFTAG_PLANARCONFIG, &planar);
    TIFFGetField(tif, TIFFTAG_PHOTOMETRIC, &photo);
    if (bps == 16 && spp >= 3 && photo == PHOTOMETRIC_RGB && planar == PLANARCONFIG_CONTIG)
    {
        /* 16-bit RGB is kept at 16 bits */
        uint16_t *line = _TIFFmalloc(TIFFScanlineSize(tif));
        uint32_t x, y;
        img = image_new((int)w, (int)h, 1);
        if (img == NULL || line == NULL)
        {
            image_free(img);
            img = NULL;
        }
        for (y = 0; img != NULL && y < h; y++)
        {
            if (TIFFReadScanline(tif, line, y, 0) < 0)
            {
                image_free(img);
                img = NULL;
                break;
            }
            for (x = 0; x < w; x++)
            {
                set16(img, 0, (int)x, (int)y, line[x * spp]);
                set16(img, 1, (int)x, (int)y, line[x * spp + 1]);
                set16(img, 2, (int)x, (int)y, line[x * spp + 2]);
            }
        }
        if (line != NULL)
            _TIFFfree(line);
    }
    else
    {
        /* every other layout through libtiff's RGBA reader, at 8 bits */
        uint32_t *raster = (w > 0 && h > 0) ? _TIFFmalloc((tmsize_t)w * h * sizeof(uint32_t)) : NULL;
        if (raster != NULL && TIFFReadRGBAImageOriented(tif, w, h, raster, ORIENTATION_TOPLEFT, 0))
        {
            img = image_new((int)w, (int)h, 0);
            if (img != NULL)
            {
                uint32_t x, y;
                for (y = 0; y < h; y++)
                    for (x = 0; x < w; x++)
                    {
                        uint32_t p = raster[(size_t)y * w + x];
                        img->plane[0][(size_t)y * img->stride + x] = (unsigned char)TIFFGetR(p);
                        img->plane[1][(size_t)y * img->stride + x] = (unsigned char)TIFFGetG(p);
                        img->plane[2][(size_t)y * img->stride + x] = (unsigned char)TIFFGetB(p);
                    }
            }
        }
        if (raster != NULL)
            _TIFFfree(raster);
    }
    TIFFClose(tif);
    return img;
}

static int save_tiff(const LImage *img, const char *name, int compressed, int force8)
{
    int bits16 = img->is16 && !force8;
    size_t rowBytes = (size_t)img->width * 3 * (bits16 ? 2 : 1);
    unsigned char *line;
    int y, x, ok = 1;
    TIFF *tif = TIFFOpen(name, "w");
    if (tif == NULL)
        return 0;
    TIFFSetField(tif, TIFFTAG_IMAGEWIDTH, (uint32_t)img->width);
    TIFFSetField(tif, TIFFTAG_IMAGELENGTH, (uint32_t)img->height);
    TIFFSetField(tif, TIFFTAG_SAMPLESPERPIXEL, 3);
    TIFFSetField(tif, TIFFTAG_BITSPERSAMPLE, bits16 ? 16 : 8);
    TIFFSetField(tif, TIFFTAG_PHOTOMETRIC, PHOTOMETRIC_RGB);
    TIFFSetField(tif, TIFFTAG_PLANARCONFIG, PLANARCONFIG_CONTIG);
    TIFFSetField(tif, TIFFTAG_ORIENTATION, ORIENTATION_TOPLEFT);
    TIFFSetField(tif, TIFFTAG_COMPRESSION, compressed ? COMPRESSION_LZW : COMPRESSION_NONE);
    TIFFSetField(tif, TIFFTAG_ROWSPERSTRIP, TIFFDefaultStripSize(tif, 0));
    if (img->software != NULL)
        TIFFSetField(tif, TIFFTAG_SOFTWARE, img->software);
    line = _TIFFmalloc((tmsize_t)rowBytes);
    if (line == NULL)
        ok = 0;
    for (y = 0; ok && y < img->height; y++)
    {
        for (x = 0; x < img->width; x++)
        {
            int c;
            for (c = 0; c < 3; c++)
            {
                unsigned v = get16(img, c, x, y);
                if (bits16)
                    ((uint16_t *)line)[x * 3 + c] = (uint16_t)v;
                else
                    line[x * 3 + c] = (unsigned char)(v >> 8);
            }
        }
        if (TIFFWriteScanline(tif, line, (uint32_t)y, 0) < 0)
            ok = 0;
    }
    if (line != NULL)
        _TIFFfree(line);
    TIFFClose(tif);
    if (!ok)
        remove(name);
    return ok;
}

/* ---- film renderer (plain stand-in) ------------------------------------------------------ */

/* values of the plug-in's enums (ExecuteDLLFunction.cs) */
enum { REND_ORIGINAL = 0, REND_POSITIVE = 1, REND_NEGATIVE = 2, REND_BW = 3, REND_CROSS = 4 };
enum { FORMAT_LITTLE = 0, FORMAT_MEDIUM = 1, FORMAT_LARGE = 2, FORMAT_CUSTOM = 3 };
#define FILM_NO_GRAIN (-1)
#define FILM_BW_FIRST 1750
#define FILM_BW_LAST 1759

typedef struct
{
    int width, height;
    int cat, profile, contrast, saturation, bwsepia;
    int grain_profile, grain_intensity, grain_format, grain_size;
    int activated;
} ProxySuite;

static double clamp01(double v)
{
    return v < 0.0 ? 0.0 : (v > 1.0 ? 1.0 : v);
}

/* ContrastMode / SaturationMode: 0 original, 1 high, 2 medium high, 3 medium low, 4 low */
static double mode_amount(int mode)
{
    switch (mode)
    {
    case 1: return 0.5;
    case 2: return 0.25;
    case 3: return -0.25;
    case 4: return -0.5;
    default: return 0.0;
    }
}

static int is_grey(const ProxySuite *p)
{
    return p->cat == REND_BW || (p->profile >= FILM_BW_FIRST && p->profile < FILM_BW_LAST) || p->bwsepia != 0;
}

static double grain_noise(int x, int y, int size)
{
    uint32_t h;
    if (size < 1)
        size = 1;
    h = (uint32_t)(x / size) * 73856093u ^ (uint32_t)(y / size) * 19349663u;
    h ^= h >> 13;
    h *= 0x5bd1e995u;
    h ^= h >> 15;
    return (double)(h & 0xFFFF) / 32767.5 - 1.0;
}

/* renders one pixel (components 0..1); x, y place the grain */
static void render_pixel(const ProxySuite *p, double rgb[3], int x, int y)
{
    double k, grey;
    int c;
    if (!p->activated)
        return;
    /* a small curve per colour rendition when a film of it is chosen */
    if (p->cat == REND_POSITIVE && p->profile > 0)
    {
        grey = 0.299 * rgb[0] + 0.587 * rgb[1] + 0.114 * rgb[2];
        for (c = 0; c < 3; c++)
            rgb[c] = grey + (rgb[c] - grey) * 1.15;
    }
    else if (p->cat == REND_NEGATIVE && p->profile > 0)
    {
        for (c = 0; c < 3; c++)
            rgb[c] = 0.5 + (rgb[c] - 0.5) * 0.9;
        rgb[0] *= 1.02;
        rgb[2] *= 0.98;
    }
    else if (p->cat == REND_CROSS && p->profile > 0)
    {
        rgb[0] = pow(clamp01(rgb[0]), 0.85);
        rgb[2] = pow(clamp01(rgb[2]), 1.2);
    }
    /* contrast: a straight curve around middle grey */
    k = mode_amount(p->contrast);
    if (k != 0.0)
        for (c = 0; c < 3; c++)
            rgb[c] = 0.5 + (rgb[c] - 0.5) * (1.0 + k);
    /* saturation: away from or towards the pixel's grey */
    k = mode_amount(p->saturation);
    if (k != 0.0)
    {
        grey = 0.299 * rgb[0] + 0.587 * rgb[1] + 0.114 * rgb[2];
        for (c = 0; c < 3; c++)
            rgb[c] = grey + (rgb[c] - grey) * (1.0 + k);
    }
    /* black and white, then toning as a tint of the grey (SpecialMode values) */
    if (is_grey(p))
    {
        static const double tints[9][3] = {
            {1, 1, 1}, {1, 1, 1}, {1, 1, 1},
            {1.00, 0.88, 0.70},  /* 3 sepia */
            {0.80, 0.90, 1.00},  /* 4 iron (ferric sulfate) */
            {0.90, 0.95, 1.00},  /* 5 gold */
            {0.95, 0.85, 0.92},  /* 6 selenium */
            {1.00, 0.82, 0.62},  /* 7 sepia terra */
            {1.00, 0.92, 0.75},  /* 8 sepia gold */
        };
        int t = (p->bwsepia >= 3 && p->bwsepia <= 8) ? p->bwsepia : 0;
        grey = clamp01(0.299 * rgb[0] + 0.587 * rgb[1] + 0.114 * rgb[2]);
        for (c = 0; c < 3; c++)
            rgb[c] = grey * tints[t][c];
    }
    /* grain */
    if (p->grain_profile != FILM_NO_GRAIN && p->grain_intensity > 0)
    {
        double n = grain_noise(x, y, p->grain_size) * 0.12 * (p->grain_intensity / 100.0);
        for (c = 0; c < 3; c++)
            rgb[c] += n;
    }
    for (c = 0; c < 3; c++)
        rgb[c] = clamp01(rgb[c]);
}

void *CreateProxySuite(int w, int h)
{
    ProxySuite *p = calloc(1, sizeof(ProxySuite));
    if (p == NULL)
        return NULL;
    p->width = w;
    p->height = h;
    p->grain_profile = FILM_NO_GRAIN;
    p->grain_size = 1;
    return p;
}

void CleanupProxySuite(void *ptrRef)
{
    free(ptrRef);
}

void SetParameters(void *ptrRef, int cat, int profile, int contrast, int saturation, int bwsepia,
                   int grain_profile, int grain_intensity, int grain_format, int grain_Size, int activated)
{
    ProxySuite *p = ptrRef;
    if (p == NULL)
        return;
    p->cat = cat;
    p->profile = profile;
    p->contrast = contrast;
    p->saturation = saturation;
    p->bwsepia = bwsepia;
    p->grain_profile = grain_profile;
    p->grain_intensity = grain_intensity;
    p->grain_format = grain_format;
    p->grain_size = grain_Size;
    p->activated = activated != 0;
}

/* The grain size in pixels for a film format, from the image's longer side and the frame's
 * longer side (35 mm, 6x7 cm, 4x5 inch), within 1..maxSize. */
int ComputeGrainSize(void *ptrRef, int format, int maxSize)
{
    ProxySuite *p = ptrRef;
    double frame;
    int longer, size;
    if (maxSize < 1)
        maxSize = 1;
    if (p == NULL)
        return 1;
    switch (format)
    {
    case FORMAT_LITTLE: frame = 36.0; break;
    case FORMAT_MEDIUM: frame = 70.0; break;
    case FORMAT_LARGE: frame = 127.0; break;
    default: return p->grain_size < 1 ? 1 : (p->grain_size > maxSize ? maxSize : p->grain_size);
    }
    longer = p->width > p->height ? p->width : p->height;
    size = (int)lround(longer / (frame * 40.0));
    return size < 1 ? 1 : (size > maxSize ? maxSize : size);
}

/* LANDEZAPixelFormat: RGB 0, BGR 1, Grey 2, ARGB 3, BGRA 4 (RGBG not handled) */
int ApplyFilters(void *ptrRef, void *bitmapData, int pixelFormat, int stride, int zoneWidth, int zoneHeight, int channelBitCount)
{
    static const int layout[5][4] = {
        /* channels per pixel, offset of R, G, B */
        {3, 0, 1, 2}, {3, 2, 1, 0}, {1, 0, 0, 0}, {4, 1, 2, 3}, {4, 2, 1, 0},
    };
    ProxySuite *p = ptrRef;
    int x, y, c, wide = channelBitCount == 16;
    if (p == NULL || bitmapData == NULL || pixelFormat < 0 || pixelFormat > 4)
        return 0;
    if (channelBitCount != 8 && channelBitCount != 16)
        return 0;
    for (y = 0; y < zoneHeight; y++)
    {
        unsigned char *row = (unsigned char *)bitmapData + (ptrdiff_t)y * stride;
        for (x = 0; x < zoneWidth; x++)
        {
            double rgb[3];
            int base = x * layout[pixelFormat][0];
            for (c = 0; c < 3; c++)
            {
                int i = base + layout[pixelFormat][1 + c];
                rgb[c] = wide ? ((uint16_t *)row)[i] / 65535.0 : row[i] / 255.0;
            }
            render_pixel(p, rgb, x, y);
            if (pixelFormat == 2)
                rgb[0] = 0.299 * rgb[0] + 0.587 * rgb[1] + 0.114 * rgb[2];
            for (c = 0; c < (pixelFormat == 2 ? 1 : 3); c++)
            {
                int i = base + layout[pixelFormat][1 + c];
                if (wide)
                    ((uint16_t *)row)[i] = (uint16_t)lround(rgb[c] * 65535.0);
                else
                    row[i] = (unsigned char)lround(rgb[c] * 255.0);
            }
        }
    }
    return 1;
}

int ApplyEffectsToLANDEZAImage(void *pObject, void *pLANDEZAImage)
{
    ProxySuite *p = pObject;
    LImage *img = pLANDEZAImage;
    int x, y, c;
    if (p == NULL || img == NULL)
        return 0;
    for (y = 0; y < img->height; y++)
        for (x = 0; x < img->width; x++)
        {
            double rgb[3];
            for (c = 0; c < 3; c++)
                rgb[c] = get16(img, c, x, y) / 65535.0;
            render_pixel(p, rgb, x, y);
            for (c = 0; c < 3; c++)
                set16(img, c, x, y, (unsigned)lround(rgb[c] * 65535.0));
        }
    return 1;
}

/* A plain visible mark: the bottom sixteenth of the image is lightened by half. */
int ApplyWatermarkToLANDEZAImage(void *pObject, void *pLANDEZAImage)
{
    LImage *img = pLANDEZAImage;
    int x, y, c;
    (void)pObject;
    if (img == NULL)
        return 0;
    for (y = img->height - (img->height + 15) / 16; y < img->height; y++)
        for (x = 0; x < img->width; x++)
            for (c = 0; c < 3; c++)
                set16(img, c, x, y, (get16(img, c, x, y) + 65535u) / 2);
    return 1;
}

/* ---- colour management: identity -------------------------------------------------------- */

typedef struct
{
    char *fileName;
} ExifData;

void *LoadExifFromFile(void *pObject, const char *pImageFileName)
{
    ExifData *e;
    FILE *f;
    (void)pObject;
    if (pImageFileName == NULL || (f = fopen(pImageFileName, "rb")) == NULL)
        return NULL;
    fclose(f);
    e = malloc(sizeof(ExifData));
    if (e == NULL)
        return NULL;
    e->fileName = strdup(pImageFileName);
    return e;
}

void FreeExif(void *pObject, void *pExif)
{
    ExifData *e = pExif;
    (void)pObject;
    if (e == NULL)
        return;
    free(e->fileName);
    free(e);
}

int ApplyScreenProfileToBGRA32Or64Bits(void *pExif, const uint16_t *pScreenProfileName, void *pObject, void *pHDC,
                                       void *pScan0, int pStride, int pPixelLineWidth, int pLineCount, int pIs64Bits)
{
    (void)pExif; (void)pScreenProfileName; (void)pObject; (void)pHDC;
    (void)pStride; (void)pPixelLineWidth; (void)pLineCount; (void)pIs64Bits;
    /* the screen is taken as the image's own colour space: pixels stay as they are */
    return pScan0 != NULL;
}

int SaveBGRA64BitsToTIFF16Bits(void *pObject, void *pBitmapData, int pStride, int pPixelWidth, int pLineCount,
                               void *pExif, const uint16_t *pFileName)
{
    char *name = utf16_to_utf8(pFileName);
    LImage *img;
    int x, y, ok;
    (void)pObject; (void)pExif;
    if (name == NULL || pBitmapData == NULL)
    {
        free(name);
        return 0;
    }
    img = image_new(pPixelWidth, pLineCount, 1);
    if (img == NULL)
    {
        free(name);
        return 0;
    }
    for (y = 0; y < pLineCount; y++)
    {
        const uint16_t *row = (const uint16_t *)((const unsigned char *)pBitmapData + (ptrdiff_t)y * pStride);
        for (x = 0; x < pPixelWidth; x++)
        {
            set16(img, 0, x, y, row[x * 4 + 2]);
            set16(img, 1, x, y, row[x * 4 + 1]);
            set16(img, 2, x, y, row[x * 4]);
        }
    }
    ok = save_tiff(img, name, 0, 0);
    image_free(img);
    free(name);
    return ok;
}

/* ---- image exports ---------------------------------------------------------------------- */

int AcceptImageFormat(void *pObject, const uint16_t *pImageFileName)
{
    char *name = utf16_to_utf8(pImageFileName);
    int ok;
    (void)pObject;
    if (name == NULL)
        return 0;
    ok = format_by_content(name) != FMT_UNKNOWN || format_by_extension(name) != FMT_UNKNOWN;
    free(name);
    return ok;
}

void *CreateLANDEZAImageRGB(void *pObject, int pImageWidth, int pImageHeight, int pIs16Bits)
{
    (void)pObject;
    return image_new(pImageWidth, pImageHeight, pIs16Bits);
}

int DestroyLANDEZAImage(void *pObject, void *pLANDEZAImage)
{
    (void)pObject;
    if (pLANDEZAImage == NULL)
        return 0;
    image_free(pLANDEZAImage);
    return 1;
}

void *LoadLANDEZAImageRGB(void *pObject, const char *pFileName)
{
    (void)pObject;
    if (pFileName == NULL)
        return NULL;
    TIFFSetWarningHandler(NULL);
    TIFFSetErrorHandler(NULL);
    switch (format_by_content(pFileName))
    {
    case FMT_JPEG: return load_jpeg(pFileName);
    case FMT_TIFF: return load_tiff(pFileName);
    default: return NULL;
    }
}

/* The format follows the file name's extension (.jpg/.jpeg or .tif/.tiff). */
int SaveLANDEZAImageRGB(void *pObject, void *pLANDEZAImage, const char *pFileName, int pJPEGCompressionRatio,
                        int pTIFFIsCompressed, int pTIFFForce8Bits)
{
    LImage *img = pLANDEZAImage;
    (void)pObject;
    if (img == NULL || pFileName == NULL)
        return 0;
    TIFFSetWarningHandler(NULL);
    TIFFSetErrorHandler(NULL);
    switch (format_by_extension(pFileName))
    {
    case FMT_JPEG: return save_jpeg(img, pFileName, pJPEGCompressionRatio);
    case FMT_TIFF: return save_tiff(img, pFileName, pTIFFIsCompressed, pTIFFForce8Bits);
    default: return 0;
    }
}

int GetLANDEZAImageInfo(void *pObject, void *pLANDEZAImage, unsigned char **pPlaneR, unsigned char **pPlaneG,
                        unsigned char **pPlaneB, int *pImageWidth, int *pImageHeight, int *pStride, unsigned char *pIs16Bits)
{
    LImage *img = pLANDEZAImage;
    (void)pObject;
    if (img == NULL)
        return 0;
    *pPlaneR = img->plane[0];
    *pPlaneG = img->plane[1];
    *pPlaneB = img->plane[2];
    *pImageWidth = img->width;
    *pImageHeight = img->height;
    *pStride = img->stride;
    *pIs16Bits = (unsigned char)img->is16;
    return 1;
}

int GetLANDEZAImageSize(void *pObject, void *pLANDEZAImage, int *pImageWidth, int *pImageHeight)
{
    LImage *img = pLANDEZAImage;
    (void)pObject;
    if (img == NULL)
        return 0;
    *pImageWidth = img->width;
    *pImageHeight = img->height;
    return 1;
}

/* Fills the output image (its size and depth set by its creator) from the input, nearest pixel. */
int ScaleLANDEZAImage(void *pObject, void *pInputLANDEZAImage, void *pOutputLANDEZAImage)
{
    LImage *in = pInputLANDEZAImage, *out = pOutputLANDEZAImage;
    int x, y;
    (void)pObject;
    if (in == NULL || out == NULL)
        return 0;
    for (y = 0; y < out->height; y++)
    {
        int sy = (int)(((long long)y * in->height) / out->height);
        for (x = 0; x < out->width; x++)
            copy_pixel(in, (int)(((long long)x * in->width) / out->width), sy, out, x, y);
    }
    return 1;
}

/* A new buffer of width*height B,G,R,A bytes (A = 255), rows of width*4 bytes, allocated with
 * malloc: the caller frees it (Marshal.FreeHGlobal under Mono is free()). */
void *ConvertLANDEZAImageTo8BitsBGRAInterlaced(void *pObject, void *pLANDEZAImage)
{
    LImage *img = pLANDEZAImage;
    unsigned char *buf, *d;
    int x, y;
    (void)pObject;
    if (img == NULL)
        return NULL;
    buf = malloc((size_t)img->width * img->height * 4);
    if (buf == NULL)
        return NULL;
    d = buf;
    for (y = 0; y < img->height; y++)
        for (x = 0; x < img->width; x++)
        {
            *d++ = (unsigned char)(get16(img, 2, x, y) >> 8);
            *d++ = (unsigned char)(get16(img, 1, x, y) >> 8);
            *d++ = (unsigned char)(get16(img, 0, x, y) >> 8);
            *d++ = 255;
        }
    return buf;
}

void *CloneLANDEZAImage(void *pObject, void *pLANDEZAImage)
{
    LImage *img = pLANDEZAImage, *copy;
    int c;
    (void)pObject;
    if (img == NULL)
        return NULL;
    copy = image_new(img->width, img->height, img->is16);
    if (copy == NULL)
        return NULL;
    for (c = 0; c < 3; c++)
        memcpy(copy->plane[c], img->plane[c], (size_t)img->stride * img->height);
    if (img->software != NULL)
        copy->software = strdup(img->software);
    return copy;
}

/* Rotation codes of PlugInBase: 0 none (a copy), 1 right (clockwise quarter turn),
 * 2 left (counter-clockwise quarter turn), 3 twice (half turn). Returns a new image. */
void *RotateLANDEZAImage(void *pObject, void *pLANDEZAImage, int pAngleCode)
{
    LImage *img = pLANDEZAImage, *out;
    int x, y, w, h;
    if (img == NULL)
        return NULL;
    if (pAngleCode == 0)
        return CloneLANDEZAImage(pObject, pLANDEZAImage);
    if (pAngleCode < 1 || pAngleCode > 3)
        return NULL;
    w = img->width;
    h = img->height;
    out = pAngleCode == 3 ? image_new(w, h, img->is16) : image_new(h, w, img->is16);
    if (out == NULL)
        return NULL;
    for (y = 0; y < out->height; y++)
        for (x = 0; x < out->width; x++)
        {
            if (pAngleCode == 1)
                copy_pixel(img, y, h - 1 - x, out, x, y);
            else if (pAngleCode == 2)
                copy_pixel(img, w - 1 - y, x, out, x, y);
            else
                copy_pixel(img, w - 1 - x, h - 1 - y, out, x, y);
        }
    if (img->software != NULL)
        out->software = strdup(img->software);
    return out;
}

/* Keeps the tag with the image; the savers write it. Returns the image. */
void *AddSoftwareTag(void *pObject, void *pLANDEZAImage, const char *pTagValue)
{
    LImage *img = pLANDEZAImage;
    char *copy;
    (void)pObject;
    if (img == NULL || pTagValue == NULL || (copy = strdup(pTagValue)) == NULL)
        return NULL;
    free(img->software);
    img->software = copy;
    return img;
}

/* ---- licence: always refuses ------------------------------------------------------------ */

int GetFilmPackProtectionStatus(void)
{
    return 200; /* AuthorizationState.not_Authorized */
}

void Activate(void)
{
}

void Deactivate(void)
{
}
