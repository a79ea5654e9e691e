/// <summary>
/// Only one member, ASSEMBLE_GUN, which is value 0, so every unset field holds it.
/// </summary>
public enum PuzzleMode
{
    ASSEMBLE_GUN
}
