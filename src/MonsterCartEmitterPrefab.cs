/// <summary>
/// Holds the relative paths of the monster cart emitter assets in a fixed 27-entry table, which the
/// constructor fills. A path is looked up by array index, and the index is not the number in the
/// name. Indices 0 to 2 give emitters 01 to 03. From index 3 on, the number is the index plus 2, so
/// index 3 gives 05, index 26 gives 28, and no entry names 04. The readonly modifier only stops the
/// array reference from being replaced, so callers can still overwrite single entries.
/// </summary>
public class MonsterCartEmitterPrefab
{
    public readonly string[] emitterPaths = new string[27];

    public MonsterCartEmitterPrefab()
    {
        this.emitterPaths[0] = "MonsterCartEmitters/MonsterCartEmitter01";
        this.emitterPaths[1] = "MonsterCartEmitters/MonsterCartEmitter02";
        this.emitterPaths[2] = "MonsterCartEmitters/MonsterCartEmitter03";
        this.emitterPaths[3] = "MonsterCartEmitters/MonsterCartEmitter05";
        this.emitterPaths[4] = "MonsterCartEmitters/MonsterCartEmitter06";
        this.emitterPaths[5] = "MonsterCartEmitters/MonsterCartEmitter07";
        this.emitterPaths[6] = "MonsterCartEmitters/MonsterCartEmitter08";
        this.emitterPaths[7] = "MonsterCartEmitters/MonsterCartEmitter09";
        this.emitterPaths[8] = "MonsterCartEmitters/MonsterCartEmitter10";
        this.emitterPaths[9] = "MonsterCartEmitters/MonsterCartEmitter11";
        this.emitterPaths[10] = "MonsterCartEmitters/MonsterCartEmitter12";
        this.emitterPaths[11] = "MonsterCartEmitters/MonsterCartEmitter13";
        this.emitterPaths[12] = "MonsterCartEmitters/MonsterCartEmitter14";
        this.emitterPaths[13] = "MonsterCartEmitters/MonsterCartEmitter15";
        this.emitterPaths[14] = "MonsterCartEmitters/MonsterCartEmitter16";
        this.emitterPaths[15] = "MonsterCartEmitters/MonsterCartEmitter17";
        this.emitterPaths[16] = "MonsterCartEmitters/MonsterCartEmitter18";
        this.emitterPaths[17] = "MonsterCartEmitters/MonsterCartEmitter19";
        this.emitterPaths[18] = "MonsterCartEmitters/MonsterCartEmitter20";
        this.emitterPaths[19] = "MonsterCartEmitters/MonsterCartEmitter21";
        this.emitterPaths[20] = "MonsterCartEmitters/MonsterCartEmitter22";
        this.emitterPaths[21] = "MonsterCartEmitters/MonsterCartEmitter23";
        this.emitterPaths[22] = "MonsterCartEmitters/MonsterCartEmitter24";
        this.emitterPaths[23] = "MonsterCartEmitters/MonsterCartEmitter25";
        this.emitterPaths[24] = "MonsterCartEmitters/MonsterCartEmitter26";
        this.emitterPaths[25] = "MonsterCartEmitters/MonsterCartEmitter27";
        this.emitterPaths[26] = "MonsterCartEmitters/MonsterCartEmitter28";
    }
}
