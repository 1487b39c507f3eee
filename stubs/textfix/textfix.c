/*
 * Not part of the program: a test-machine mend for libgdiplus 6.1 (Mono's System.Drawing).
 * On a printer page (a PostScript surface, page unit Display) libgdiplus converts the clip box
 * of DrawString from hundredths of an inch to points, but not the text's start point nor the
 * layout width, so printed text lands at 100/72 of its place and a bounded box clips it away.
 * Loaded with LD_PRELOAD, this converts both before the text is shown. Build:
 *   gcc -shared -fPIC -O2 -o stubs/textfix/bin/libtextfix.so stubs/textfix/textfix.c -ldl
 */
#define _GNU_SOURCE
#include <dlfcn.h>
typedef struct _cairo cairo_t;
typedef struct _cairo_surface cairo_surface_t;
typedef struct _PangoLayout PangoLayout;
extern cairo_surface_t *cairo_get_target (cairo_t *cr);
extern int cairo_surface_get_type (cairo_surface_t *s);
extern void cairo_get_current_point (cairo_t *cr, double *x, double *y);
extern void cairo_move_to (cairo_t *cr, double x, double y);
extern int pango_layout_get_width (PangoLayout *l);
extern void pango_layout_set_width (PangoLayout *l, int w);

void pango_cairo_show_layout (cairo_t *cr, PangoLayout *layout)
{
	static void (*real) (cairo_t *, PangoLayout *);
	double x, y;
	int w;
	if (!real)
		real = (void (*) (cairo_t *, PangoLayout *)) dlsym (RTLD_NEXT, "pango_cairo_show_layout");
	if (cairo_surface_get_type (cairo_get_target (cr)) == 2) { /* CAIRO_SURFACE_TYPE_PS */
		cairo_get_current_point (cr, &x, &y);
		cairo_move_to (cr, x * 0.72, y * 0.72);
		w = pango_layout_get_width (layout);
		if (w > 0)
			pango_layout_set_width (layout, (int) (w * 0.72));
	}
	real (cr, layout);
}
