/*
 * Empty abstract base that puts character data under the shared script data type.
 */
using GARMERO.GameProgress;

public abstract class CharactorDataBase : ScriptDataBase { }
