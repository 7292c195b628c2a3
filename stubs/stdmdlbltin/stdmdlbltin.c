/* Stand-in for MicroStation's native built-in library (a CAD system, not rebuilt here): the
   functions of it that the hosts' MDL classes reach. Element and model pointers are the small
   handles that the COM stand-in (stubs/Bentley.Interop.MicroStationDGN) hands out. */

typedef void (*properties_set)(int descriptor, int solid_hole);
static properties_set on_properties_set;

/* The COM stand-in registers here to learn of the properties set on its elements. */
void standin_onSetProperties(properties_set callback) { on_properties_set = callback; }

void mdlElmdscr_setProperties(int descriptor, int *level, int *graphicGroup, int *elementClass,
	int *locked, int *newElement, int *modified, int *viewIndependent, int *solidHole)
{
	if (on_properties_set && solidHole) on_properties_set(descriptor, *solidHole);
}

#define MAX_FLAGS 1024
static struct { int model, flag, value; } flags[MAX_FLAGS];
static int flag_count;

int mdlModelRef_getModelFlag(int modelRef, int flagNumber)
{
	for (int i = 0; i < flag_count; i++)
		if (flags[i].model == modelRef && flags[i].flag == flagNumber) return flags[i].value;
	return 0;
}

int mdlModelRef_setModelFlag(int modelRef, int flagNumber, int value)
{
	for (int i = 0; i < flag_count; i++)
		if (flags[i].model == modelRef && flags[i].flag == flagNumber) { flags[i].value = value; return 0; }
	if (flag_count == MAX_FLAGS) return -1;
	flags[flag_count].model = modelRef;
	flags[flag_count].flag = flagNumber;
	flags[flag_count++].value = value;
	return 0;
}
