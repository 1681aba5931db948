// Stand-in for FX Maker's NcDuplicator: copies an effect over time; here it only keeps its replay state (nothing is drawn).
public class NcDuplicator : NcEffectBehaviour
{
}
