/*
 * Serializes up to twelve box or capsule contact shapes into pipe- and comma-separated text and
 * parses that text back, rejecting any value that is not finite, is out of range or is malformed.
 * Encode and TryDecode share the same Valid bounds, so text from Encode passes TryDecode's checks.
 * ValidPose checks a fixed fifteen-field pose string against ranges set for each field.
 * PackEnvelope separately reports how far a point lies inside a body outline stored as X and Z
 * extremes for each height band.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using UnityEngine;

namespace OctoPack {
 /// <summary>Finite solid contact data snapshotted at equipment time.</summary>
 public static class PortableContactProfile {
  /// <summary>Save key for the contact profile.</summary>
  public const string DataKey = "OctoPack.WorldContacts.v1";
  /// <summary>Save key for the neutral placement pose.</summary>
  public const string PoseKey = "OctoPack.WorldContactPose.v1";
  /// <summary>Maximum contact count accepted from text.</summary>
  public const int MaxShapes = 12;
  /// <summary>Maximum exact text length accepted from saves.</summary>
  public const int MaxTextLength = 4096;
  /// <summary>Maximum finite coordinate magnitude in metres from the anchor.</summary>
  public const float MaxCoordinate = 3.0f;
  /// <summary>Minimum finite contact size or radius in metres.</summary>
  public const float MinDimension = 0.003f;
  /// <summary>Maximum finite contact size or radius in metres.</summary>
  public const float MaxDimension = 2.0f;
  /// <summary>
  /// Returned through TryDecode's out parameter on every failure, so callers never receive null.
  /// </summary>
  static readonly PortableContactShape[] Empty = new PortableContactShape[0];

  /// <summary>Encodes a bounded finite neutral contact profile.</summary>
  public static string Encode(IEnumerable<PortableContactShape> shapes) {
   if (shapes == null) throw new ArgumentNullException("shapes");
   // The leading "1" is the format tag that TryDecode requires as the first pipe field; an empty
   // sequence yields just "1", which decodes to zero shapes.
   StringBuilder text = new StringBuilder("1"); int count = 0;
   foreach (PortableContactShape shape in shapes) {
    // The count is checked before validation, so the thirteenth shape is rejected even if it is
    // valid; any rejected shape aborts the whole encode instead of being skipped.
    if (++count > MaxShapes || !Valid(shape)) throw new ArgumentException("Portable pack contact geometry exceeds the supported bounds.", "shapes");
    // A box writes "|B" and nine values (centre, angles, size), and a capsule writes "|C" and
    // seven (start, end, radius), giving the 10 and 8 comma fields TryDecode expects.
    if (shape.Kind == PortableContactKind.Box) {
     text.Append("|B"); Append(text, shape.Center); Append(text, shape.Angles); Append(text, shape.Size);
    } else {
     text.Append("|C"); Append(text, shape.Start); Append(text, shape.End); Append(text, shape.Radius);
    }
   }
   if (text.Length > MaxTextLength) throw new ArgumentException("Portable pack contact profile is too long.", "shapes");
   return text.ToString();
  }

  /// <summary>Attempts to decode a complete bounded contact profile.</summary>
  public static bool TryDecode(string text, out PortableContactShape[] shapes) {
   shapes = Empty;
   if (string.IsNullOrEmpty(text) || text.Length > MaxTextLength) return false;
   // More than MaxShapes+1 pipe fields means more than twelve shapes; a trailing or doubled pipe
   // leaves an empty field that matches neither shape form and fails.
   string[] parts = text.Split('|'); if (parts[0] != "1" || parts.Length > MaxShapes + 1) return false;
   PortableContactShape[] output = new PortableContactShape[parts.Length - 1];
   for (int i = 1; i < parts.Length; i++) {
    string[] f = parts[i].Split(',');
    PortableContactShape shape;
    if (f.Length == 10 && f[0] == "B") {
     // Fields 1-3, 4-6 and 7-9 hold the three vectors; any number that cannot be parsed or is not
     // finite fails the whole decode.
     Vector3 center, angles, size; if (!Read(f, 1, out center) || !Read(f, 4, out angles) || !Read(f, 7, out size)) return false;
     shape = PortableContactShape.Box(center, angles, size);
    } else if (f.Length == 8 && f[0] == "C") {
     Vector3 first, second; float radius; if (!Read(f, 1, out first) || !Read(f, 4, out second) || !Read(f[7], out radius)) return false;
     shape = PortableContactShape.Capsule(first, second, radius);
    } else return false;
    // Each shape is range-checked after parsing, so one bad shape discards all of them and shapes
    // stays Empty.
    if (!Valid(shape)) return false; output[i - 1] = shape;
   }
   shapes = output; return true;
  }

  /// <summary>Validates the neutral placement pose.</summary>
  public static bool ValidPose(string text) {
   if (string.IsNullOrEmpty(text) || text.Length > 1024) return false;
   string[] fields = text.Split('|');
   int tier;
   // Accepts only the tag "1", two flags that are each "0" or "1", and an unsigned integer from 0
   // to 6 with no sign or spaces, followed by eleven finite floats.
   if (fields.Length != 15 || fields[0] != "1" ||
    (fields[1] != "0" && fields[1] != "1") || (fields[2] != "0" && fields[2] != "1") ||
    !int.TryParse(fields[3], NumberStyles.None, CultureInfo.InvariantCulture, out tier) || tier < 0 || tier > 6) return false;
   // Fields 4 to 8 each have their own fixed range (field 7 must be negative, between -0.40 and
   // -0.18); fields 9 to 14 only need a magnitude of at most MaxCoordinate.
   for (int i = 4; i < fields.Length; i++) {
    float v; if (!Read(fields[i], out v)) return false;
    if (i == 4 && (v < 0.05f || v > 1.5f)) return false;
    if (i == 5 && (v < 0.76f || v > 1.35f)) return false;
    if (i == 6 && (v < 0.16f || v > 0.7f)) return false;
    if ((i == 7) && (v < -0.40f || v > -0.18f)) return false;
    if (i == 8 && (v < -0.020f || v > 0.040f)) return false;
    if (i > 8 && Math.Abs(v) > MaxCoordinate) return false;
   }
   return true;
  }

  /// <summary>
  /// Box angles may range over ±360 while positions are held to ±MaxCoordinate; any kind other than
  /// Box or Capsule is invalid.
  /// </summary>
  static bool Valid(PortableContactShape shape) {
   if (shape.Kind == PortableContactKind.Box)
    return Point(shape.Center, MaxCoordinate) && Point(shape.Angles, 360f) &&
     Dimension(shape.Size.x) && Dimension(shape.Size.y) && Dimension(shape.Size.z);
   return shape.Kind == PortableContactKind.Capsule && Point(shape.Start, MaxCoordinate) &&
    Point(shape.End, MaxCoordinate) && Dimension(shape.Radius);
  }
  static bool Point(Vector3 point, float bound) {
   return Finite(point.x) && Finite(point.y) && Finite(point.z) && Math.Abs(point.x) <= bound && Math.Abs(point.y) <= bound && Math.Abs(point.z) <= bound;
  }
  static bool Dimension(float value) { return Finite(value) && value >= MinDimension && value <= MaxDimension; }
  static bool Finite(float value) { return !float.IsNaN(value) && !float.IsInfinity(value); }
  static void Append(StringBuilder text, Vector3 point) { Append(text, point.x); Append(text, point.y); Append(text, point.z); }
  /// <summary>
  /// The "R" round-trip format with the invariant culture writes a locale-independent decimal
  /// point, so Read parses back the same float.
  /// </summary>
  static void Append(StringBuilder text, float value) { text.Append(','); text.Append(value.ToString("R", CultureInfo.InvariantCulture)); }
  static bool Read(string[] fields, int start, out Vector3 point) {
   point = new Vector3(); float x, y, z; if (!Read(fields[start], out x) || !Read(fields[start + 1], out y) || !Read(fields[start + 2], out z)) return false; point = new Vector3(x, y, z); return true;
  }
  static bool Read(string text, out float value) {
   // NumberStyles.Float already allows a sign, surrounding whitespace, a decimal point and an
   // exponent; results that are not finite are still rejected by Finite.
   return float.TryParse(text, NumberStyles.Float | NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out value) && Finite(value);
  }
 }
 /// <summary>Body contour sampled in height bands.</summary>
 public sealed class PackEnvelope {
  /// <summary>
  /// Each array holds the extreme X or Z coordinates for one band; the bands split minY..maxY
  /// evenly, and the constructor keeps the caller's arrays instead of copying them.
  /// </summary>
  internal readonly float minY, maxY; internal readonly float[] minX, maxX, minZ, maxZ;
  /// <summary>Creates a contour from per-band extreme body points.</summary>
  public PackEnvelope(float minY, float maxY, float[] minX, float[] maxX, float[] minZ, float[] maxZ) {
   this.minY = minY; this.maxY = maxY; this.minX = minX; this.maxX = maxX; this.minZ = minZ; this.maxZ = maxZ;
  }
  /// <summary>Returns how deep a point lies inside the contour at its height, otherwise zero.</summary>
  public float Depth(float x, float y, float z) {
   if (y <= minY || y >= maxY) return 0;
   // Maps the height to a band index, clamped to the array range, e.g. minY 0, maxY 2, four bands,
   // y 1.3: 1.3 / 2 * 4 = 2.6, giving band 2.
   int i = Math.Min(minX.Length - 1, Math.Max(0, (int)((y - minY) / (maxY - minY) * minX.Length)));
   float rx = (maxX[i] - minX[i]) * .5f, rz = (maxZ[i] - minZ[i]) * .5f;
   if (rx <= 0 || rz <= 0) return 0;
   // Offsets from the band centre are divided by its half-widths, so the band is treated as an
   // ellipse whose edge lies at distance 1.
   float dx = (x - (maxX[i] + minX[i]) * .5f) / rx, dz = (z - (maxZ[i] + minZ[i]) * .5f) / rz;
   float distance = (float)Math.Sqrt(dx * dx + dz * dz);
   // Example: X from -0.2 to 0.2 and Z from -0.1 to 0.1 give rx 0.2 and rz 0.1; a point at x 0.1,
   // z 0 has distance 0.5, so depth = 0.5 * 0.1 = 0.05; points outside the ellipse give 0.
   return Math.Max(0, (1f - distance) * Math.Min(rx, rz));
  }
 }
}
