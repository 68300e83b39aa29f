#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace OB {

  /// <summary>Holder for reflection information generated from game_hp.proto</summary>
  public static partial class GameHpReflection {
    #region Descriptor
    /// <summary>
    /// Holds the single descriptor instance; it is assigned only inside the static constructor, and
    /// the CLR runs that constructor before any static member is touched, so normal reads never see
    /// null here. If the constructor throws, every later access to the class raises
    /// TypeInitializationException instead of returning a half-built value.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Read-only entry point for reflection over these types; having no setter means callers cannot
    /// swap the descriptor, so field lookups by name or number stay consistent for the whole
    /// process.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // Needs no lazy check or lock because the static constructor has already finished assigning
      // the field by the time any caller can reach this getter.
      get { return descriptor; }
    }

    /// <summary>
    /// Runs once per application domain, and the CLR makes it thread-safe, so concurrent first
    /// users block until the descriptor exists. The order matters: the bytes must be decoded before
    /// FromGeneratedCode can parse them. A failure in either step, such as a malformed payload or a
    /// type table that does not line up with the parsed messages, leaves the class permanently
    /// unusable for that process.
    /// </summary>
    static GameHpReflection() {
      // The string pieces are joined by string.Concat in the order written, and
      // Convert.FromBase64String then turns the joined text into the serialized descriptor.
      // Reordering, dropping or editing any piece changes the bytes. Characters outside the Base64
      // alphabet, or a total length that is not a multiple of four, make FromBase64String throw
      // FormatException during type initialization.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "Cg1nYW1lX2hwLnByb3RvEgJPQiLnAQoGR2FtZUhwEiMKC2dhbWVfc3RhdHVz",
            "GAEgASgOMg4uT0IuR2FtZVN0YXR1cxIWCg5nYW1lX2NvdW50ZG93bhgCIAEo",
            "BRIUCgxwYXVzZV9zdGF0dXMYAyABKAgSIwoNcmVkX3RlYW1fZGF0YRgEIAEo",
            "CzIMLk9CLlRlYW1EYXRhEiQKDmJsdWVfdGVhbV9kYXRhGAUgASgLMgwuT0Iu",
            "VGVhbURhdGESEQoJcGFzc190aW1lGAYgASgCEhUKDW1ham9yX3ZlcnNpb24Y",
            "ByABKAUSFQoNbWlub3JfdmVyc2lvbhgIIAEoBSIsCghCdWZmU2xvdBIgCgpi",
            "dWZmX2FycmF5GAEgAygLMgwuT0IuQnVmZkl0ZW0iRAoIQnVmZkl0ZW0SGwoH",
            "YnVmZl9pZBgBIAEoDjIKLk9CLkJ1ZmZJZBIPCgdjZF90aW1lGAIgASgFEgoK",
            "AmhwGAMgASgFIqwFCgRSb2xlEgoKAmhwGAEgASgFEhYKBHR5cGUYAiABKA4y",
            "CC5PQi5UeXBlEgkKAXgYAyABKAISCQoBeRgEIAEoAhIJCgF6GAUgASgCEg8K",
            "B2NvbXBhc3MYBiABKAISDgoGc3RhdHVzGAcgASgFEhAKCHJvYm90X2lkGAgg",
            "ASgFEg4KBmZpeF9ocBgJIAEoBRIPCgdjdXJfZXhwGAogASgCEg8KB2ZpeF9l",
            "eHAYCyABKAISDQoFbGV2ZWwYDCABKAUSEgoKY29ubl9zdGF0ZRgNIAEoCBIS",
            "Cgpqb2luX3N0YXRlGA4gASgIEhYKDnN1cnZpdmFsX3N0YXRlGA8gASgIEi8K",
            "D2RlYXRoX3N1Yl9zdGF0ZRgQIAEoDjIWLk9CLlJvbGUuRGVhdGhTdWJTdGF0",
            "ZRIXCg9ieV9hdHRhY2tfdG90YWwYESABKAUSEQoJbXVyZGVyX2lkGBIgASgF",
            "Eh8KCWJ1ZmZfc2xvdBgTIAEoCzIMLk9CLkJ1ZmZTbG90EhEKCXNob290X251",
            "bRgUIAEoBRIQCghraWxsX251bRgVIAEoBRIQCghkZWFkX251bRgWIAEoBRIS",
            "Cgphc3Npc3RfbnVtGBcgASgFEicKEXRlYW1faWRfb2ZfbXVyZGVyGBggASgO",
            "MgwuT0IuVGVhbVR5cGUSFwoPYnVsbGV0X2NhcGFjaXR5GBkgASgFEg4KBmVu",
            "ZXJneRgaIAEoBRIWCg5lbmVyZ3lfY2RfdGltZRgbIAEoAiJ4Cg1EZWF0aFN1",
            "YlN0YXRlEhsKF0lOVkFMSURfREVBVEhfU1VCX1NUQVRFEAASDAoIUkVMSVZJ",
            "TkcQBRIOCgpDQU5fUkVMSVZFEAYSEgoOREVBVEhfSU5URVJWQUwQBxIYChRE",
            "RUFUSF9CWV9TRVJWRVJfS0lMTBAIIlwKCFRlYW1EYXRhEhcKBXJvbGVzGAEg",
            "AygLMgguT0IuUm9sZRIWCgRydW5lGAIgASgLMgguT0IuUnVuZRIfCgl0ZWFt",
            "X2luZm8YAyABKAsyDC5PQi5UZWFtSW5mbyKaAgoEUnVuZRIfCgZzdGF0dXMY",
            "ASABKA4yDy5PQi5SdW5lLlN0YXR1cxIbCgR0eXBlGAIgASgOMg0uT0IuUnVu",
            "ZS5UeXBlEh0KBXJvdW5kGAMgASgOMg4uT0IuUnVuZS5Sb3VuZCJCCgZTdGF0",
            "dXMSCwoHRElTQUJMRRAAEg0KCUFWQUlMQUJMRRABEg4KCkFDVElWQVRJTkcQ",
            "AhIMCghBQ0hJRVZFRBADIiQKBFR5cGUSDgoKU01BTExfUlVORRAAEgwKCEJJ",
            "R19SVU5FEAEiSwoFUm91bmQSEQoNSU5WQUxJRF9ST1VORBAAEgcKA09ORRAB",
            "EgcKA1RXTxACEgkKBVRIUkVFEAMSCAoERk9VUhAEEggKBEZJVkUQBSLqAQoI",
            "VGVhbUluZm8SEgoKY3VycmVudF9ocBgBIAEoBRIWCg53YXJuaW5nMV9jb3Vu",
            "dBgCIAEoBRIWCg53YXJuaW5nMl9jb3VudBgDIAEoBRISCgp0b3RhbF9odXJ0",
            "GAQgASgFEg0KBXNjb3JlGAUgASgFEhAKCGtpbGxfbnVtGAYgASgFEhQKDGJp",
            "Z19ydW5lX251bRgHIAEoBRIWCg5zbWFsbF9ydW5lX251bRgIIAEoBRIRCglz",
            "aG9vdF9udW0YCSABKAUSEAoIZGVhZF9udW0YCiABKAUSEgoKYXNzaXN0X251",
            "bRgLIAEoBSLmAQoRSHBDaGFuZ2VEZXRhaWxQY3QSEQoJYnlfYXR0YWNrGAEg",
            "ASgCEhQKDGJ5X292ZXJzcGVlZBgCIAEoAhITCgtieV9vdmVyZnJlcRgDIAEo",
            "AhIUCgxieV9vdmVycG93ZXIYBCABKAISEwoLYnlfb3ZlcmhlYXQYBSABKAIS",
            "GQoRYnlfbW9kdWxlX29mZmxpbmUYBiABKAISEQoJYnlfcHVuaXNoGAcgASgC",
            "Eg8KB2J5X2tpbGwYCCABKAISEAoIYnlfY3Jhc2gYCSABKAISFwoPYnlfd2lm",
            "aV9vZmZsaW5lGAogASgCItEBCgxHYW1lU2NoZWR1bGUSEgoKYmx1ZV9zY29y",
            "ZRgBIAEoBRIiCglibHVlX3RlYW0YAiABKAsyDy5PQi5UZWFtTWVzc2FnZRIP",
            "CgdnYW1lX2lkGAMgASgFEhEKCXJlZF9zY29yZRgEIAEoBRIhCghyZWRfdGVh",
            "bRgFIAEoCzIPLk9CLlRlYW1NZXNzYWdlEg0KBXJvdW5kGAYgASgFEg0KBXN0",
            "YWdlGAcgASgJEhMKC3RvdGFsX3JvdW5kGAggASgFEg8KB3JlY29yZHMYCSAD",
            "KAUi4gEKC1RlYW1NZXNzYWdlEhQKDGNvbGxlZ2VfbG9nbxgBIAEoCRIUCgxj",
            "b2xsZWdlX25hbWUYAiABKAkSDAoEZHJhdxgDIAEoCRIOCgZlbWJsZW0YBCAB",
            "KAkSCgoCaWQYBSABKAUSDAoEbmFtZRgGIAEoCRIkChFjb2xsZWdlX25hbWVf",
            "aTE4bhgHIAEoCzIJLk9CLkdpMThuEhwKCW5hbWVfaTE4bhgIIAEoCzIJLk9C",
            "LkdpMThuEisKGGhpc3RvcnlfcmFua19yZW1hcmtfaTE4bhgJIAEoCzIJLk9C",
            "LkdpMThuIisKBUdpMThuEgoKAnpoGAEgASgJEgoKAmVuGAIgASgJEgoKAmpw",
            "GAMgASgJIp4CCgVFdmVudBIpCg53YXJuaW5nX25vdGlmeRgBIAEoCzIRLk9C",
            "Lldhcm5pbmdOb3RpZnkSMAoScm9ib3RfZGVhdGhfbm90aWZ5GAIgASgLMhQu",
            "T0IuUm9ib3REZWF0aE5vdGlmeRInCg1ydW5lX2FjaGlldmVkGAMgASgLMhAu",
            "T0IuUnVuZUFjaGlldmVkEicKDXJvYm90X3VwZ3JhZGUYBCABKAsyEC5PQi5S",
            "b2JvdFVwZ3JhZGUSPQoZYmFzZV9sb3N0X2ludmluY2libGVfYnVmZhgFIAEo",
            "CzIaLk9CLkJhc2VMb3N0SW5WaW5jaWJsZUJ1ZmYSJwoNYWlycGxhbmVfZmly",
            "ZRgGIAEoCzIQLk9CLkFpcnBsYW5lRmlyZSJuCgxSb2JvdFVwZ3JhZGUSEAoI",
            "cm9ib3RfaWQYASABKAUSFQoNY3VycmVudF9sZXZlbBgCIAEoBRIdCgd0ZWFt",
            "X2lkGAMgASgOMgwuT0IuVGVhbVR5cGUSFgoEdHlwZRgEIAEoDjIILk9CLlR5",
            "cGUifQoNV2FybmluZ05vdGlmeRIMCgR0eXBlGAEgASgFEh0KB3RlYW1faWQY",
            "AiABKA4yDC5PQi5UZWFtVHlwZRIQCghyb2JvdF9pZBgDIAEoBRIPCgdpc190",
            "ZWFtGAQgASgIEhwKCnJvYm90X3R5cGUYBSABKA4yCC5PQi5UeXBlIt0EChBS",
            "b2JvdERlYXRoTm90aWZ5EhAKCHJvYm90X2lkGAEgASgFEhQKDGRlYXRoX3Jl",
            "YXNvbhgCIAEoBRItCgludGhfYmxvb2QYAyABKA4yGi5PQi5Sb2JvdERlYXRo",
            "Tm90aWZ5LkJsb29kEiUKBmRldGFpbBgEIAEoCzIVLk9CLkhwQ2hhbmdlRGV0",
            "YWlsUGN0EhEKCW11cmRlcl9pZBgFIAEoBRI1CgthY2hpZXZlbWVudBgGIAEo",
            "DjIgLk9CLlJvYm90RGVhdGhOb3RpZnkuQWNoaWV2ZW1lbnQSHQoHdGVhbV9p",
            "ZBgHIAEoDjIMLk9CLlRlYW1UeXBlEicKEXRlYW1faWRfb2ZfbXVyZGVyGAgg",
            "ASgOMgwuT0IuVGVhbVR5cGUSGwoHYXNzaXN0cxgJIAMoCzIKLk9CLkFzc2lz",
            "dBIiChBkZWF0aF9yb2JvdF90eXBlGAogASgOMgguT0IuVHlwZRIjChFtdXJk",
            "ZXJfcm9ib3RfdHlwZRgLIAEoDjIILk9CLlR5cGUieAoFQmxvb2QSEQoNQkxP",
            "T0RfSU5WQUxJRBAAEg0KCUJMT09EX09ORRABEg0KCUJMT09EX1RXTxACEg8K",
            "C0JMT09EX1RIUkVFEAMSDgoKQkxPT0RfRk9VUhAEEg4KCkJMT09EX0ZJVkUQ",
            "BRINCglCTE9PRF9TSVgQBiJZCgtBY2hpZXZlbWVudBIXChNJTlZBTElEX0FD",
            "SElFVkVNRU5UEAASFwoTQUNFX0FDSElFVkVNRU5UX1JFRBABEhgKFEFDRV9B",
            "Q0hJRVZFTUVOVF9CTFVFEAIiUQoGQXNzaXN0EhAKCHJvYm90X2lkGAEgASgF",
            "Eh0KB3RlYW1faWQYAiABKA4yDC5PQi5UZWFtVHlwZRIWCgR0eXBlGAMgASgO",
            "MgguT0IuVHlwZSIkCgNBY2USHQoHdGVhbV9pZBgBIAEoDjIMLk9CLlRlYW1U",
            "eXBlIkEKDFJ1bmVBY2hpZXZlZBIdCgd0ZWFtX2lkGAEgASgOMgwuT0IuVGVh",
            "bVR5cGUSEgoKcnVuZV9tb2RlbBgCIAEoBSJMChZCYXNlTG9zdEluVmluY2li",
            "bGVCdWZmEh0KB3RlYW1faWQYASABKA4yDC5PQi5UZWFtVHlwZRITCgtsb3N0",
            "X3JlYXNvbhgCIAEoBSItCgxBaXJwbGFuZUZpcmUSHQoHdGVhbV9pZBgBIAEo",
            "DjIMLk9CLlRlYW1UeXBlIrMCCgxHYW1lT3ZlckRhdGESDwoHZ2FtZV9pZBgB",
            "IAEoBRIRCgljcml0ZXJpb24YAiABKAUSEgoKc3RhcnRfdGltZRgDIAEoCRIV",
            "Cg1kdXJhdGlvbl90aW1lGAQgASgFEhYKDmdhbWVfY291bnRkb3duGAUgASgF",
            "EhMKC2dhbWVfc3RhdHVzGAYgASgJEhIKCmdhbWVfb3JkZXIYByABKAUSJAoO",
            "d2lubmVyX3RlYW1faWQYCCABKA4yDC5PQi5UZWFtVHlwZRITCgt0b3RhbF9y",
            "b3VuZBgJIAEoBRIPCgdyZWNvcmRzGAogAygFEiMKCWJsdWVfdGVhbRgLIAEo",
            "CzIQLk9CLkdhbWVPdmVySW5mbxIiCghyZWRfdGVhbRgMIAEoCzIQLk9CLkdh",
            "bWVPdmVySW5mbyJmCgxHYW1lT3ZlckluZm8SDwoHYmFzZV9ocBgBIAEoBRIU",
            "Cgx0b3RhbF9kYW1hZ2UYAiABKAUSEAoIdG90YWxfaHAYAyABKAUSHQoHdGVh",
            "bV9pZBgEIAEoDjIMLk9CLlRlYW1UeXBlIrIBCg5SZXN1bHREYXRhSW5mbxIP",
            "CgdnYW1lX2lkGAEgASgFEioKDmJsdWVfdGVhbV9kYXRhGAIgASgLMhIuT0Iu",
            "UmVzdWx0VGVhbUluZm8SKQoNcmVkX3RlYW1fZGF0YRgDIAEoCzISLk9CLlJl",
            "c3VsdFRlYW1JbmZvEjgKFnJlc3VsdF9hZHZhbnRhZ2VfZ3JhcGgYBCABKAsy",
            "GC5PQi5SZXN1bHRBZHZhbnRhZ2VHcmFwaCIvChRSZXN1bHRBZHZhbnRhZ2VH",
            "cmFwaBIXCg9hZHZhbnRhZ2VfZ3JhcGgYASADKAUi+AIKDlJlc3VsdFRlYW1J",
            "bmZvEg0KBXNjb3JlGAEgASgFEhIKCmN1cnJlbnRfaHAYAiABKAUSEAoIdG90",
            "YWxfaHAYAyABKAUSEAoId2FybmluZzEYBCABKAUSEAoId2FybmluZzIYBSAB",
            "KAUSEgoKa2lsbF9jb3VudBgGIAEoBRIYChBzbWFsbF9ydW5lX2NvdW50GAcg",
            "ASgFEhYKDmJpZ19ydW5lX2NvdW50GAggASgFEgwKBGhpdHMYCSABKAUSDwoH",
            "dGVhbV9pZBgKIAEoBRIgCgVyb2xlcxgLIAMoCzIRLk9CLlJvYm90RGF0YUlu",
            "Zm8SEQoJc2hvb3RfbnVtGAwgASgFEhIKCnJlYm9ybl9udW0YDSABKAUSEgoK",
            "YXNzaXN0X251bRgOIAEoBRIQCghkZWFkX251bRgPIAEoBRIPCgdoaXRfbnVt",
            "GBAgASgFEhQKDHNtYWxsX2J1bGxldBgRIAEoBRISCgpiaWdfYnVsbGV0GBIg",
            "ASgFIpsECg1Sb2JvdERhdGFJbmZvEhAKCHJvYm90X2lkGAEgASgFEhwKCnJv",
            "Ym90X3R5cGUYAiABKA4yCC5PQi5UeXBlEg4KBmN1cl9ocBgDIAEoBRIOCgZt",
            "YXhfaHAYBCABKAUSFAoMaXNfY29ubmVjdGVkGAUgASgIEhMKC2RlYWRfcmVh",
            "c29uGAYgASgFEhQKDGJlX2hpdGVkX3ZhbBgHIAEoBRIRCglzaG9vdF9udW0Y",
            "CCABKAUSEAoIa2lsbF9udW0YCSABKAUSEAoIZGVhZF9udW0YCiABKAUSEgoK",
            "YXNzaXN0X251bRgLIAEoBRISCgpyZWJvcm5fbnVtGAwgASgFEhIKCmJpZ19i",
            "dWxsZXQYDSABKAUSFAoMc21hbGxfYnVsbGV0GA4gASgFEhIKCnNtYWxsX3J1",
            "bmUYDyABKAUSEAoIYmlnX3J1bmUYECABKAUSEgoKcmVzY3VlX251bRgRIAEo",
            "BRIVCg1zbWFsbF9oaXRfbnVtGBIgASgFEhMKC2JpZ19oaXRfbnVtGBMgASgF",
            "EhsKE2hpdF9iYXNlX2J1bGxldF9udW0YFCABKAUSGQoRaGl0X2Jhc2VfZ29s",
            "Zl9udW0YFSABKAUSEAoId2FybmluZzIYFiABKAUSEAoId2FybmluZzMYFyAB",
            "KAUSGwoHZGFtYWdlcxgYIAMoCzIKLk9CLkRhbWFnZRIRCglsaXZlX3RpbWUY",
            "GSABKAUiqwEKBkRhbWFnZRIQCghyb2JvdF9pZBgBIAEoBRIcCgpyb2JvdF90",
            "eXBlGAIgASgOMgguT0IuVHlwZRIfCgl0ZWFtX3R5cGUYAyABKA4yDC5PQi5U",
            "ZWFtVHlwZRIVCg1idWxsZXRfZGFtYWdlGAQgASgFEhIKCmJ1bGxldF9udW0Y",
            "BSABKAUSEwoLZ29sZl9kYW1hZ2UYBiABKAUSEAoIZ29sZl9udW0YByABKAUi",
            "igIKFEdhbWVTY2hlZHVsZVJlc3BvbnNlEg4KBnN0YXR1cxgBIAEoBRINCgVz",
            "dGFnZRgCIAEoCRIKCgJpZBgDIAEoBRIPCgdnYW1lX2lkGAQgASgFEg0KBXJv",
            "dW5kGAUgASgFEhMKC3RvdGFsX3JvdW5kGAYgASgFEhMKC2dhbWVfc3RhdHVz",
            "GAcgASgJEhEKCXJlZF9zY29yZRgIIAEoBRISCgpibHVlX3Njb3JlGAkgASgF",
            "Eg8KB3JlY29yZHMYCiADKAUSIQoIcmVkX3RlYW0YCyABKAsyDy5PQi5UZWFt",
            "TWVzc2FnZRIiCglibHVlX3RlYW0YDCABKAsyDy5PQi5UZWFtTWVzc2FnZSK7",
            "AgoRR2FtZVJlc3VsdFJlcXVlc3QSDwoHZ2FtZV9pZBgBIAEoBRIRCgljcml0",
            "ZXJpb24YAiABKAUSEgoKc3RhcnRfdGltZRgDIAEoCRIVCg1kdXJhdGlvbl90",
            "aW1lGAQgASgFEhYKDmdhbWVfY291bnRkb3duGAUgASgFEhMKC2dhbWVfc3Rh",
            "dHVzGAYgASgJEhIKCmdhbWVfb3JkZXIYByABKAUSFgoOd2lubmVyX3RlYW1f",
            "aWQYCCABKAUSDQoFdG9rZW4YCSABKAkSEgoKaWNyYV9zY29yZRgKIAEoAhIS",
            "CgpnYW1lX21vZGVsGAsgASgFEiMKCWJsdWVfdGVhbRgMIAEoCzIQLk9CLkdh",
            "bWVPdmVySW5mbxIiCghyZWRfdGVhbRgNIAEoCzIQLk9CLkdhbWVPdmVySW5m",
            "byIkChJHYW1lUmVzdWx0UmVzcG9uc2USDgoGc3RhdHVzGAEgASgFIrkBChVH",
            "YW1lUmVzdWx0RGF0YVJlcXVlc3QSDwoHZ2FtZV9pZBgBIAEoBRIqCg5ibHVl",
            "X3RlYW1fZGF0YRgCIAEoCzISLk9CLlJlc3VsdFRlYW1JbmZvEikKDXJlZF90",
            "ZWFtX2RhdGEYAyABKAsyEi5PQi5SZXN1bHRUZWFtSW5mbxI4ChZyZXN1bHRf",
            "YWR2YW50YWdlX2dyYXBoGAQgASgLMhguT0IuUmVzdWx0QWR2YW50YWdlR3Jh",
            "cGgiKAoWR2FtZVJlc3VsdERhdGFSZXNwb25zZRIOCgZzdGF0dXMYASABKAUq",
            "lwEKCkdhbWVTdGF0dXMSFwoTSU5WQUxJRF9HQU1FX1NUQVRVUxAAEggKBEZS",
            "RUUQARILCgdQUkVQQVJFEAISDQoJU0VMRkNIRUNLEAMSCgoGRlJFRVpFEAQS",
            "CgoGQkFUVExFEAUSEwoPQkFUVExFX1ZBTElEQVRFEAYSEgoOQkFUVExFX0NP",
            "TkZJUk0QBxIJCgVQQVVTRRAIKjkKCFRlYW1UeXBlEhAKDElOVkFMSURfVEVB",
            "TRAAEgwKCFJFRF9URUFNEAESDQoJQkxVRV9URUFNEAIqZAoEVHlwZRIQCgxJ",
            "TlZBTElEX1RZUEUQABIMCghJTkZBTlRSWRABEggKBEhFUk8QAhIKCgZTQVBQ",
            "RVIQAxIJCgVHVUFSRBAEEgwKCEFJUlBMQU5FEAUSDQoJQkFTRVJPQk9UEAYq",
            "5QQKBkJ1ZmZJZBITCg9JTlZBTElEX0JVRkZfSUQQABIZChVBRERfSFBfQ09O",
            "VF9QQ1RfQlVGRjEQARIVChFSRVNUT1JFX1BDVF9CVUZGMhACEhkKFUFERF9I",
            "UF9DT05UX1BDVF9CVUZGMxADEhQKEFNVQl9BRF9QQ1RfQlVGRjQQBBIUChBJ",
            "TlZJTkNJQkxFX0JVRkY1EAUSEwoPU1VCX0RFRl9ERUJVRkY2EAYSEwoPU1VC",
            "X0RFRl9ERUJVRkY3EAcSEgoOQklHX1JVTkVfQlVGRjgQCBISCg5CSUdfUlVO",
            "RV9CVUZGORAJEhwKGEFDQ19DT09MX1JBVEVfUENUX0JVRkYxMBAKEhkKFURF",
            "QVRIX0RVUkFUSU9OX0JVRkYxMRALEhUKEUlOVklOQ0lCTEVfQlVGRjEyEAwS",
            "FQoRU1VCX0FEX1BDVF9CVUZGMTMQDRIYChRJQ1JBX0JJR19SVU5FX0JVRkYx",
            "NBAOEhkKFUlDUkFfU1VCX0RFRl9ERUJVRkYxNRAPEhAKDEdJRERZX0JVRkYx",
            "NhAQEhUKEUlOVklOQ0lCTEVfQlVGRjE3EBESFQoRU1VCX0FEX1BDVF9CVUZG",
            "MTgQEhIVChFJTlZJTkNJQkxFX0JVRkYxORATEhUKEVNVQl9BRF9QQ1RfQlVG",
            "RjIwEBQSFQoRU1VCX0FEX1BDVF9CVUZGMjEQFRIVChFTVUJfQURfUENUX0JV",
            "RkYyMhAWEhUKEUlOVklOQ0lCTEVfQlVGRjIzEBcSFQoRSU5WSU5DSUJMRV9C",
            "VUZGMjQQGBIVChFTVUJfQURfUENUX0JVRkYyNRAZQgWqAgJPQmIGcHJvdG8z"));
      // The empty FileDescriptor array declares that this descriptor depends on no other
      // descriptor file. The outer GeneratedClrTypeInfo lists four top-level enums (GameStatus,
      // TeamType, Type, BuffId) followed by 32 message entries. The library pairs these entries
      // with the parsed descriptors by position, so their order must match the order in the
      // payload. Each message entry gives the CLR type and its static Parser, and then the
      // property names, which are also matched to fields by position. For example, GameHp's eight
      // names map in order to its eight fields, starting with GameStatus. Each entry ends with
      // three more arguments: oneof names (null everywhere here), nested enum types and nested
      // message infos. Role supplies DeathSubState, Rune supplies Status, Type and Round in that
      // order, and RobotDeathNotify supplies Blood and Achievement.
      descriptor = pbr::FileDescriptor.FromGeneratedCode(descriptorData,
          new pbr::FileDescriptor[] { },
          new pbr::GeneratedClrTypeInfo(new[] {typeof(global::OB.GameStatus), typeof(global::OB.TeamType), typeof(global::OB.Type), typeof(global::OB.BuffId), }, new pbr::GeneratedClrTypeInfo[] {
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameHp), global::OB.GameHp.Parser, new[]{ "GameStatus", "GameCountdown", "PauseStatus", "RedTeamData", "BlueTeamData", "PassTime", "MajorVersion", "MinorVersion" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.BuffSlot), global::OB.BuffSlot.Parser, new[]{ "BuffArray" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.BuffItem), global::OB.BuffItem.Parser, new[]{ "BuffId", "CdTime", "Hp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Role), global::OB.Role.Parser, new[]{ "Hp", "Type", "X", "Y", "Z", "Compass", "Status", "RobotId", "FixHp", "CurExp", "FixExp", "Level", "ConnState", "JoinState", "SurvivalState", "DeathSubState", "ByAttackTotal", "MurderId", "BuffSlot", "ShootNum", "KillNum", "DeadNum", "AssistNum", "TeamIdOfMurder", "BulletCapacity", "Energy", "EnergyCdTime" }, null, new[]{ typeof(global::OB.Role.Types.DeathSubState) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.TeamData), global::OB.TeamData.Parser, new[]{ "Roles", "Rune", "TeamInfo" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Rune), global::OB.Rune.Parser, new[]{ "Status", "Type", "Round" }, null, new[]{ typeof(global::OB.Rune.Types.Status), typeof(global::OB.Rune.Types.Type), typeof(global::OB.Rune.Types.Round) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.TeamInfo), global::OB.TeamInfo.Parser, new[]{ "CurrentHp", "Warning1Count", "Warning2Count", "TotalHurt", "Score", "KillNum", "BigRuneNum", "SmallRuneNum", "ShootNum", "DeadNum", "AssistNum" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.HpChangeDetailPct), global::OB.HpChangeDetailPct.Parser, new[]{ "ByAttack", "ByOverspeed", "ByOverfreq", "ByOverpower", "ByOverheat", "ByModuleOffline", "ByPunish", "ByKill", "ByCrash", "ByWifiOffline" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameSchedule), global::OB.GameSchedule.Parser, new[]{ "BlueScore", "BlueTeam", "GameId", "RedScore", "RedTeam", "Round", "Stage", "TotalRound", "Records" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.TeamMessage), global::OB.TeamMessage.Parser, new[]{ "CollegeLogo", "CollegeName", "Draw", "Emblem", "Id", "Name", "CollegeNameI18N", "NameI18N", "HistoryRankRemarkI18N" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Gi18n), global::OB.Gi18n.Parser, new[]{ "Zh", "En", "Jp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Event), global::OB.Event.Parser, new[]{ "WarningNotify", "RobotDeathNotify", "RuneAchieved", "RobotUpgrade", "BaseLostInvincibleBuff", "AirplaneFire" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RobotUpgrade), global::OB.RobotUpgrade.Parser, new[]{ "RobotId", "CurrentLevel", "TeamId", "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.WarningNotify), global::OB.WarningNotify.Parser, new[]{ "Type", "TeamId", "RobotId", "IsTeam", "RobotType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RobotDeathNotify), global::OB.RobotDeathNotify.Parser, new[]{ "RobotId", "DeathReason", "NthBlood", "Detail", "MurderId", "Achievement", "TeamId", "TeamIdOfMurder", "Assists", "DeathRobotType", "MurderRobotType" }, null, new[]{ typeof(global::OB.RobotDeathNotify.Types.Blood), typeof(global::OB.RobotDeathNotify.Types.Achievement) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Assist), global::OB.Assist.Parser, new[]{ "RobotId", "TeamId", "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Ace), global::OB.Ace.Parser, new[]{ "TeamId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RuneAchieved), global::OB.RuneAchieved.Parser, new[]{ "TeamId", "RuneModel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.BaseLostInVincibleBuff), global::OB.BaseLostInVincibleBuff.Parser, new[]{ "TeamId", "LostReason" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.AirplaneFire), global::OB.AirplaneFire.Parser, new[]{ "TeamId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameOverData), global::OB.GameOverData.Parser, new[]{ "GameId", "Criterion", "StartTime", "DurationTime", "GameCountdown", "GameStatus", "GameOrder", "WinnerTeamId", "TotalRound", "Records", "BlueTeam", "RedTeam" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameOverInfo), global::OB.GameOverInfo.Parser, new[]{ "BaseHp", "TotalDamage", "TotalHp", "TeamId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.ResultDataInfo), global::OB.ResultDataInfo.Parser, new[]{ "GameId", "BlueTeamData", "RedTeamData", "ResultAdvantageGraph" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.ResultAdvantageGraph), global::OB.ResultAdvantageGraph.Parser, new[]{ "AdvantageGraph" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.ResultTeamInfo), global::OB.ResultTeamInfo.Parser, new[]{ "Score", "CurrentHp", "TotalHp", "Warning1", "Warning2", "KillCount", "SmallRuneCount", "BigRuneCount", "Hits", "TeamId", "Roles", "ShootNum", "RebornNum", "AssistNum", "DeadNum", "HitNum", "SmallBullet", "BigBullet" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RobotDataInfo), global::OB.RobotDataInfo.Parser, new[]{ "RobotId", "RobotType", "CurHp", "MaxHp", "IsConnected", "DeadReason", "BeHitedVal", "ShootNum", "KillNum", "DeadNum", "AssistNum", "RebornNum", "BigBullet", "SmallBullet", "SmallRune", "BigRune", "RescueNum", "SmallHitNum", "BigHitNum", "HitBaseBulletNum", "HitBaseGolfNum", "Warning2", "Warning3", "Damages", "LiveTime" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Damage), global::OB.Damage.Parser, new[]{ "RobotId", "RobotType", "TeamType", "BulletDamage", "BulletNum", "GolfDamage", "GolfNum" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameScheduleResponse), global::OB.GameScheduleResponse.Parser, new[]{ "Status", "Stage", "Id", "GameId", "Round", "TotalRound", "GameStatus", "RedScore", "BlueScore", "Records", "RedTeam", "BlueTeam" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultRequest), global::OB.GameResultRequest.Parser, new[]{ "GameId", "Criterion", "StartTime", "DurationTime", "GameCountdown", "GameStatus", "GameOrder", "WinnerTeamId", "Token", "IcraScore", "GameModel", "BlueTeam", "RedTeam" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultResponse), global::OB.GameResultResponse.Parser, new[]{ "Status" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultDataRequest), global::OB.GameResultDataRequest.Parser, new[]{ "GameId", "BlueTeamData", "RedTeamData", "ResultAdvantageGraph" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultDataResponse), global::OB.GameResultDataResponse.Parser, new[]{ "Status" }, null, null, null)
          }));
    }
    #endregion
    #region Static variables
    #endregion
  }
}

#endregion Designer generated code
