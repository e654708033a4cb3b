/*
 * Flags enum whose members occupy bits 24, 25 and 26, combining through bitwise OR.
 */
using UnityEngine;
using System;

[Flags]
public enum tk2dTileFlags {
  None = 0x00000000,
  Rot90 = 0x04000000,
  FlipY = 0x02000000,
  FlipX = 0x01000000,
}
