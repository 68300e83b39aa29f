#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace OB {

  /// <summary>Holder for reflection information generated from game_hp2020.proto</summary>
  public static class GameHp2020Reflection {

    #region Descriptor
    /// <summary>
    /// Holds the descriptor built by the static constructor, which is the only place in this class
    /// that assigns it. The runtime completes the static constructor before any static member is
    /// used, so after a successful initialization code reading this field through Descriptor never
    /// sees it unset. Every caller shares this one instance and the message and enum descriptors
    /// reachable from it.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// Through the library's FileDescriptor members, such as MessageTypes and EnumTypes, a caller
    /// can look up a message by name, walk its fields, or map an enum value to its name. Those
    /// collections list items in the order they appear in the descriptor bytes, which is the same
    /// order the type map in the static constructor depends on. In the shown code this property is
    /// the only member a caller can reach, so its first use is what triggers the static
    /// constructor.
    /// </summary>
    public static pbr::FileDescriptor Descriptor {
      // No null check or lazy creation is needed here, because the type initializer has already
      // assigned the field by the time this getter runs. If that initializer threw, for example on
      // malformed Base64 or on a descriptor that disagrees with the type map, the runtime raises
      // TypeInitializationException on this access and again on every later one. Retrying
      // therefore never recovers.
      get { return descriptor; }
    }
    /// <summary>
    /// Runs exactly once per application domain, with the runtime providing the locking, so
    /// concurrent first callers wait and then all see the same descriptor. The two steps must run
    /// in order: the Base64 text is decoded into bytes first, and only then is the descriptor built
    /// from them together with the CLR type map. The field is assigned only after both steps
    /// succeed, so a failure in either one leaves no half-built descriptor behind.
    /// </summary>
    static GameHp2020Reflection() {
      // The literal chunks are joined in the given order into one Base64 string and then decoded
      // with Convert.FromBase64String. That call throws FormatException if the text contains
      // characters outside the Base64 alphabet, or if its length, ignoring whitespace, is not a
      // multiple of four. Only the joined text matters, so where the chunk boundaries fall has no
      // effect. Editing characters inside a chunk does change the resulting bytes, and those bytes
      // must remain a valid serialized descriptor that agrees with the type map below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChFnYW1lX2hwMjAyMC5wcm90bxICT0Ii5wEKBkdhbWVIcBIjCgtnYW1lX3N0",
            "YXR1cxgBIAEoDjIOLk9CLkdhbWVTdGF0dXMSFgoOZ2FtZV9jb3VudGRvd24Y",
            "AiABKAUSFAoMcGF1c2Vfc3RhdHVzGAMgASgIEiMKDXJlZF90ZWFtX2RhdGEY",
            "BCABKAsyDC5PQi5UZWFtRGF0YRIkCg5ibHVlX3RlYW1fZGF0YRgFIAEoCzIM",
            "Lk9CLlRlYW1EYXRhEhEKCXBhc3NfdGltZRgGIAEoAhIVCg1tYWpvcl92ZXJz",
            "aW9uGAcgASgFEhUKDW1pbm9yX3ZlcnNpb24YCCABKAUiLAoIQnVmZlNsb3QS",
            "IAoKYnVmZl9hcnJheRgBIAMoCzIMLk9CLkJ1ZmZJdGVtIkQKCEJ1ZmZJdGVt",
            "EhsKB2J1ZmZfaWQYASABKA4yCi5PQi5CdWZmSWQSDwoHY2RfdGltZRgCIAEo",
            "BRIKCgJocBgDIAEoBSKsBQoEUm9sZRIKCgJocBgBIAEoBRIWCgR0eXBlGAIg",
            "ASgOMgguT0IuVHlwZRIJCgF4GAMgASgCEgkKAXkYBCABKAISCQoBehgFIAEo",
            "AhIPCgdjb21wYXNzGAYgASgCEg4KBnN0YXR1cxgHIAEoBRIQCghyb2JvdF9p",
            "ZBgIIAEoBRIOCgZmaXhfaHAYCSABKAUSDwoHY3VyX2V4cBgKIAEoAhIPCgdm",
            "aXhfZXhwGAsgASgCEg0KBWxldmVsGAwgASgFEhIKCmNvbm5fc3RhdGUYDSAB",
            "KAgSEgoKam9pbl9zdGF0ZRgOIAEoCBIWCg5zdXJ2aXZhbF9zdGF0ZRgPIAEo",
            "CBIvCg9kZWF0aF9zdWJfc3RhdGUYECABKA4yFi5PQi5Sb2xlLkRlYXRoU3Vi",
            "U3RhdGUSFwoPYnlfYXR0YWNrX3RvdGFsGBEgASgFEhEKCW11cmRlcl9pZBgS",
            "IAEoBRIfCglidWZmX3Nsb3QYEyABKAsyDC5PQi5CdWZmU2xvdBIRCglzaG9v",
            "dF9udW0YFCABKAUSEAoIa2lsbF9udW0YFSABKAUSEAoIZGVhZF9udW0YFiAB",
            "KAUSEgoKYXNzaXN0X251bRgXIAEoBRInChF0ZWFtX2lkX29mX211cmRlchgY",
            "IAEoDjIMLk9CLlRlYW1UeXBlEhcKD2J1bGxldF9jYXBhY2l0eRgZIAEoBRIO",
            "CgZlbmVyZ3kYGiABKAUSFgoOZW5lcmd5X2NkX3RpbWUYGyABKAIieAoNRGVh",
            "dGhTdWJTdGF0ZRIbChdJTlZBTElEX0RFQVRIX1NVQl9TVEFURRAAEgwKCFJF",
            "TElWSU5HEAUSDgoKQ0FOX1JFTElWRRAGEhIKDkRFQVRIX0lOVEVSVkFMEAcS",
            "GAoUREVBVEhfQllfU0VSVkVSX0tJTEwQCCJcCghUZWFtRGF0YRIXCgVyb2xl",
            "cxgBIAMoCzIILk9CLlJvbGUSFgoEcnVuZRgCIAEoCzIILk9CLlJ1bmUSHwoJ",
            "dGVhbV9pbmZvGAMgASgLMgwuT0IuVGVhbUluZm8imgIKBFJ1bmUSHwoGc3Rh",
            "dHVzGAEgASgOMg8uT0IuUnVuZS5TdGF0dXMSGwoEdHlwZRgCIAEoDjINLk9C",
            "LlJ1bmUuVHlwZRIdCgVyb3VuZBgDIAEoDjIOLk9CLlJ1bmUuUm91bmQiQgoG",
            "U3RhdHVzEgsKB0RJU0FCTEUQABINCglBVkFJTEFCTEUQARIOCgpBQ1RJVkFU",
            "SU5HEAISDAoIQUNISUVWRUQQAyIkCgRUeXBlEg4KClNNQUxMX1JVTkUQABIM",
            "CghCSUdfUlVORRABIksKBVJvdW5kEhEKDUlOVkFMSURfUk9VTkQQABIHCgNP",
            "TkUQARIHCgNUV08QAhIJCgVUSFJFRRADEggKBEZPVVIQBBIICgRGSVZFEAUi",
            "6gEKCFRlYW1JbmZvEhIKCmN1cnJlbnRfaHAYASABKAUSFgoOd2FybmluZzFf",
            "Y291bnQYAiABKAUSFgoOd2FybmluZzJfY291bnQYAyABKAUSEgoKdG90YWxf",
            "aHVydBgEIAEoBRINCgVzY29yZRgFIAEoBRIQCghraWxsX251bRgGIAEoBRIU",
            "CgxiaWdfcnVuZV9udW0YByABKAUSFgoOc21hbGxfcnVuZV9udW0YCCABKAUS",
            "EQoJc2hvb3RfbnVtGAkgASgFEhAKCGRlYWRfbnVtGAogASgFEhIKCmFzc2lz",
            "dF9udW0YCyABKAUi5gEKEUhwQ2hhbmdlRGV0YWlsUGN0EhEKCWJ5X2F0dGFj",
            "axgBIAEoAhIUCgxieV9vdmVyc3BlZWQYAiABKAISEwoLYnlfb3ZlcmZyZXEY",
            "AyABKAISFAoMYnlfb3ZlcnBvd2VyGAQgASgCEhMKC2J5X292ZXJoZWF0GAUg",
            "ASgCEhkKEWJ5X21vZHVsZV9vZmZsaW5lGAYgASgCEhEKCWJ5X3B1bmlzaBgH",
            "IAEoAhIPCgdieV9raWxsGAggASgCEhAKCGJ5X2NyYXNoGAkgASgCEhcKD2J5",
            "X3dpZmlfb2ZmbGluZRgKIAEoAiLRAQoMR2FtZVNjaGVkdWxlEhIKCmJsdWVf",
            "c2NvcmUYASABKAUSIgoJYmx1ZV90ZWFtGAIgASgLMg8uT0IuVGVhbU1lc3Nh",
            "Z2USDwoHZ2FtZV9pZBgDIAEoBRIRCglyZWRfc2NvcmUYBCABKAUSIQoIcmVk",
            "X3RlYW0YBSABKAsyDy5PQi5UZWFtTWVzc2FnZRINCgVyb3VuZBgGIAEoBRIN",
            "CgVzdGFnZRgHIAEoCRITCgt0b3RhbF9yb3VuZBgIIAEoBRIPCgdyZWNvcmRz",
            "GAkgAygFIuIBCgtUZWFtTWVzc2FnZRIUCgxjb2xsZWdlX2xvZ28YASABKAkS",
            "FAoMY29sbGVnZV9uYW1lGAIgASgJEgwKBGRyYXcYAyABKAkSDgoGZW1ibGVt",
            "GAQgASgJEgoKAmlkGAUgASgFEgwKBG5hbWUYBiABKAkSJAoRY29sbGVnZV9u",
            "YW1lX2kxOG4YByABKAsyCS5PQi5HaTE4bhIcCgluYW1lX2kxOG4YCCABKAsy",
            "CS5PQi5HaTE4bhIrChhoaXN0b3J5X3JhbmtfcmVtYXJrX2kxOG4YCSABKAsy",
            "CS5PQi5HaTE4biIrCgVHaTE4bhIKCgJ6aBgBIAEoCRIKCgJlbhgCIAEoCRIK",
            "CgJqcBgDIAEoCSKeAgoFRXZlbnQSKQoOd2FybmluZ19ub3RpZnkYASABKAsy",
            "ES5PQi5XYXJuaW5nTm90aWZ5EjAKEnJvYm90X2RlYXRoX25vdGlmeRgCIAEo",
            "CzIULk9CLlJvYm90RGVhdGhOb3RpZnkSJwoNcnVuZV9hY2hpZXZlZBgDIAEo",
            "CzIQLk9CLlJ1bmVBY2hpZXZlZBInCg1yb2JvdF91cGdyYWRlGAQgASgLMhAu",
            "T0IuUm9ib3RVcGdyYWRlEj0KGWJhc2VfbG9zdF9pbnZpbmNpYmxlX2J1ZmYY",
            "BSABKAsyGi5PQi5CYXNlTG9zdEluVmluY2libGVCdWZmEicKDWFpcnBsYW5l",
            "X2ZpcmUYBiABKAsyEC5PQi5BaXJwbGFuZUZpcmUibgoMUm9ib3RVcGdyYWRl",
            "EhAKCHJvYm90X2lkGAEgASgFEhUKDWN1cnJlbnRfbGV2ZWwYAiABKAUSHQoH",
            "dGVhbV9pZBgDIAEoDjIMLk9CLlRlYW1UeXBlEhYKBHR5cGUYBCABKA4yCC5P",
            "Qi5UeXBlIn0KDVdhcm5pbmdOb3RpZnkSDAoEdHlwZRgBIAEoBRIdCgd0ZWFt",
            "X2lkGAIgASgOMgwuT0IuVGVhbVR5cGUSEAoIcm9ib3RfaWQYAyABKAUSDwoH",
            "aXNfdGVhbRgEIAEoCBIcCgpyb2JvdF90eXBlGAUgASgOMgguT0IuVHlwZSLd",
            "BAoQUm9ib3REZWF0aE5vdGlmeRIQCghyb2JvdF9pZBgBIAEoBRIUCgxkZWF0",
            "aF9yZWFzb24YAiABKAUSLQoJbnRoX2Jsb29kGAMgASgOMhouT0IuUm9ib3RE",
            "ZWF0aE5vdGlmeS5CbG9vZBIlCgZkZXRhaWwYBCABKAsyFS5PQi5IcENoYW5n",
            "ZURldGFpbFBjdBIRCgltdXJkZXJfaWQYBSABKAUSNQoLYWNoaWV2ZW1lbnQY",
            "BiABKA4yIC5PQi5Sb2JvdERlYXRoTm90aWZ5LkFjaGlldmVtZW50Eh0KB3Rl",
            "YW1faWQYByABKA4yDC5PQi5UZWFtVHlwZRInChF0ZWFtX2lkX29mX211cmRl",
            "chgIIAEoDjIMLk9CLlRlYW1UeXBlEhsKB2Fzc2lzdHMYCSADKAsyCi5PQi5B",
            "c3Npc3QSIgoQZGVhdGhfcm9ib3RfdHlwZRgKIAEoDjIILk9CLlR5cGUSIwoR",
            "bXVyZGVyX3JvYm90X3R5cGUYCyABKA4yCC5PQi5UeXBlIngKBUJsb29kEhEK",
            "DUJMT09EX0lOVkFMSUQQABINCglCTE9PRF9PTkUQARINCglCTE9PRF9UV08Q",
            "AhIPCgtCTE9PRF9USFJFRRADEg4KCkJMT09EX0ZPVVIQBBIOCgpCTE9PRF9G",
            "SVZFEAUSDQoJQkxPT0RfU0lYEAYiWQoLQWNoaWV2ZW1lbnQSFwoTSU5WQUxJ",
            "RF9BQ0hJRVZFTUVOVBAAEhcKE0FDRV9BQ0hJRVZFTUVOVF9SRUQQARIYChRB",
            "Q0VfQUNISUVWRU1FTlRfQkxVRRACIlEKBkFzc2lzdBIQCghyb2JvdF9pZBgB",
            "IAEoBRIdCgd0ZWFtX2lkGAIgASgOMgwuT0IuVGVhbVR5cGUSFgoEdHlwZRgD",
            "IAEoDjIILk9CLlR5cGUiJAoDQWNlEh0KB3RlYW1faWQYASABKA4yDC5PQi5U",
            "ZWFtVHlwZSJBCgxSdW5lQWNoaWV2ZWQSHQoHdGVhbV9pZBgBIAEoDjIMLk9C",
            "LlRlYW1UeXBlEhIKCnJ1bmVfbW9kZWwYAiABKAUiTAoWQmFzZUxvc3RJblZp",
            "bmNpYmxlQnVmZhIdCgd0ZWFtX2lkGAEgASgOMgwuT0IuVGVhbVR5cGUSEwoL",
            "bG9zdF9yZWFzb24YAiABKAUiLQoMQWlycGxhbmVGaXJlEh0KB3RlYW1faWQY",
            "ASABKA4yDC5PQi5UZWFtVHlwZSKzAgoMR2FtZU92ZXJEYXRhEg8KB2dhbWVf",
            "aWQYASABKAUSEQoJY3JpdGVyaW9uGAIgASgFEhIKCnN0YXJ0X3RpbWUYAyAB",
            "KAkSFQoNZHVyYXRpb25fdGltZRgEIAEoBRIWCg5nYW1lX2NvdW50ZG93bhgF",
            "IAEoBRITCgtnYW1lX3N0YXR1cxgGIAEoCRISCgpnYW1lX29yZGVyGAcgASgF",
            "EiQKDndpbm5lcl90ZWFtX2lkGAggASgOMgwuT0IuVGVhbVR5cGUSEwoLdG90",
            "YWxfcm91bmQYCSABKAUSDwoHcmVjb3JkcxgKIAMoBRIjCglibHVlX3RlYW0Y",
            "CyABKAsyEC5PQi5HYW1lT3ZlckluZm8SIgoIcmVkX3RlYW0YDCABKAsyEC5P",
            "Qi5HYW1lT3ZlckluZm8iZgoMR2FtZU92ZXJJbmZvEg8KB2Jhc2VfaHAYASAB",
            "KAUSFAoMdG90YWxfZGFtYWdlGAIgASgFEhAKCHRvdGFsX2hwGAMgASgFEh0K",
            "B3RlYW1faWQYBCABKA4yDC5PQi5UZWFtVHlwZSKyAQoOUmVzdWx0RGF0YUlu",
            "Zm8SDwoHZ2FtZV9pZBgBIAEoBRIqCg5ibHVlX3RlYW1fZGF0YRgCIAEoCzIS",
            "Lk9CLlJlc3VsdFRlYW1JbmZvEikKDXJlZF90ZWFtX2RhdGEYAyABKAsyEi5P",
            "Qi5SZXN1bHRUZWFtSW5mbxI4ChZyZXN1bHRfYWR2YW50YWdlX2dyYXBoGAQg",
            "ASgLMhguT0IuUmVzdWx0QWR2YW50YWdlR3JhcGgiLwoUUmVzdWx0QWR2YW50",
            "YWdlR3JhcGgSFwoPYWR2YW50YWdlX2dyYXBoGAEgAygFIvgCCg5SZXN1bHRU",
            "ZWFtSW5mbxINCgVzY29yZRgBIAEoBRISCgpjdXJyZW50X2hwGAIgASgFEhAK",
            "CHRvdGFsX2hwGAMgASgFEhAKCHdhcm5pbmcxGAQgASgFEhAKCHdhcm5pbmcy",
            "GAUgASgFEhIKCmtpbGxfY291bnQYBiABKAUSGAoQc21hbGxfcnVuZV9jb3Vu",
            "dBgHIAEoBRIWCg5iaWdfcnVuZV9jb3VudBgIIAEoBRIMCgRoaXRzGAkgASgF",
            "Eg8KB3RlYW1faWQYCiABKAUSIAoFcm9sZXMYCyADKAsyES5PQi5Sb2JvdERh",
            "dGFJbmZvEhEKCXNob290X251bRgMIAEoBRISCgpyZWJvcm5fbnVtGA0gASgF",
            "EhIKCmFzc2lzdF9udW0YDiABKAUSEAoIZGVhZF9udW0YDyABKAUSDwoHaGl0",
            "X251bRgQIAEoBRIUCgxzbWFsbF9idWxsZXQYESABKAUSEgoKYmlnX2J1bGxl",
            "dBgSIAEoBSKbBAoNUm9ib3REYXRhSW5mbxIQCghyb2JvdF9pZBgBIAEoBRIc",
            "Cgpyb2JvdF90eXBlGAIgASgOMgguT0IuVHlwZRIOCgZjdXJfaHAYAyABKAUS",
            "DgoGbWF4X2hwGAQgASgFEhQKDGlzX2Nvbm5lY3RlZBgFIAEoCBITCgtkZWFk",
            "X3JlYXNvbhgGIAEoBRIUCgxiZV9oaXRlZF92YWwYByABKAUSEQoJc2hvb3Rf",
            "bnVtGAggASgFEhAKCGtpbGxfbnVtGAkgASgFEhAKCGRlYWRfbnVtGAogASgF",
            "EhIKCmFzc2lzdF9udW0YCyABKAUSEgoKcmVib3JuX251bRgMIAEoBRISCgpi",
            "aWdfYnVsbGV0GA0gASgFEhQKDHNtYWxsX2J1bGxldBgOIAEoBRISCgpzbWFs",
            "bF9ydW5lGA8gASgFEhAKCGJpZ19ydW5lGBAgASgFEhIKCnJlc2N1ZV9udW0Y",
            "ESABKAUSFQoNc21hbGxfaGl0X251bRgSIAEoBRITCgtiaWdfaGl0X251bRgT",
            "IAEoBRIbChNoaXRfYmFzZV9idWxsZXRfbnVtGBQgASgFEhkKEWhpdF9iYXNl",
            "X2dvbGZfbnVtGBUgASgFEhAKCHdhcm5pbmcyGBYgASgFEhAKCHdhcm5pbmcz",
            "GBcgASgFEhsKB2RhbWFnZXMYGCADKAsyCi5PQi5EYW1hZ2USEQoJbGl2ZV90",
            "aW1lGBkgASgFIqsBCgZEYW1hZ2USEAoIcm9ib3RfaWQYASABKAUSHAoKcm9i",
            "b3RfdHlwZRgCIAEoDjIILk9CLlR5cGUSHwoJdGVhbV90eXBlGAMgASgOMgwu",
            "T0IuVGVhbVR5cGUSFQoNYnVsbGV0X2RhbWFnZRgEIAEoBRISCgpidWxsZXRf",
            "bnVtGAUgASgFEhMKC2dvbGZfZGFtYWdlGAYgASgFEhAKCGdvbGZfbnVtGAcg",
            "ASgFIqcCChRHYW1lU2NoZWR1bGVSZXNwb25zZRIOCgZzdGF0dXMYASABKAUS",
            "EAoIZGl2aXNpb24YAiABKAkSEgoKbWF0Y2hfdHlwZRgDIAEoCRIQCghjYXRl",
            "Z29yeRgEIAEoCRIPCgdnYW1lX2lkGAUgASgFEg0KBXJvdW5kGAYgASgFEhMK",
            "C3RvdGFsX3JvdW5kGAcgASgFEhMKC2dhbWVfc3RhdHVzGAggASgJEhEKCXJl",
            "ZF9zY29yZRgJIAEoBRISCgpibHVlX3Njb3JlGAogASgFEg8KB3JlY29yZHMY",
            "CyADKAUSIQoIcmVkX3RlYW0YDCABKAsyDy5PQi5UZWFtTWVzc2FnZRIiCgli",
            "bHVlX3RlYW0YDSABKAsyDy5PQi5UZWFtTWVzc2FnZSK7AgoRR2FtZVJlc3Vs",
            "dFJlcXVlc3QSDwoHZ2FtZV9pZBgBIAEoBRIRCgljcml0ZXJpb24YAiABKAUS",
            "EgoKc3RhcnRfdGltZRgDIAEoCRIVCg1kdXJhdGlvbl90aW1lGAQgASgFEhYK",
            "DmdhbWVfY291bnRkb3duGAUgASgFEhMKC2dhbWVfc3RhdHVzGAYgASgJEhIK",
            "CmdhbWVfb3JkZXIYByABKAUSFgoOd2lubmVyX3RlYW1faWQYCCABKAUSDQoF",
            "dG9rZW4YCSABKAkSEgoKaWNyYV9zY29yZRgKIAEoAhISCgpnYW1lX21vZGVs",
            "GAsgASgFEiMKCWJsdWVfdGVhbRgMIAEoCzIQLk9CLkdhbWVPdmVySW5mbxIi",
            "CghyZWRfdGVhbRgNIAEoCzIQLk9CLkdhbWVPdmVySW5mbyIkChJHYW1lUmVz",
            "dWx0UmVzcG9uc2USDgoGc3RhdHVzGAEgASgFIrkBChVHYW1lUmVzdWx0RGF0",
            "YVJlcXVlc3QSDwoHZ2FtZV9pZBgBIAEoBRIqCg5ibHVlX3RlYW1fZGF0YRgC",
            "IAEoCzISLk9CLlJlc3VsdFRlYW1JbmZvEikKDXJlZF90ZWFtX2RhdGEYAyAB",
            "KAsyEi5PQi5SZXN1bHRUZWFtSW5mbxI4ChZyZXN1bHRfYWR2YW50YWdlX2dy",
            "YXBoGAQgASgLMhguT0IuUmVzdWx0QWR2YW50YWdlR3JhcGgiKAoWR2FtZVJl",
            "c3VsdERhdGFSZXNwb25zZRIOCgZzdGF0dXMYASABKAUqlwEKCkdhbWVTdGF0",
            "dXMSFwoTSU5WQUxJRF9HQU1FX1NUQVRVUxAAEggKBEZSRUUQARILCgdQUkVQ",
            "QVJFEAISDQoJU0VMRkNIRUNLEAMSCgoGRlJFRVpFEAQSCgoGQkFUVExFEAUS",
            "EwoPQkFUVExFX1ZBTElEQVRFEAYSEgoOQkFUVExFX0NPTkZJUk0QBxIJCgVQ",
            "QVVTRRAIKjkKCFRlYW1UeXBlEhAKDElOVkFMSURfVEVBTRAAEgwKCFJFRF9U",
            "RUFNEAESDQoJQkxVRV9URUFNEAIqZAoEVHlwZRIQCgxJTlZBTElEX1RZUEUQ",
            "ABIMCghJTkZBTlRSWRABEggKBEhFUk8QAhIKCgZTQVBQRVIQAxIJCgVHVUFS",
            "RBAEEgwKCEFJUlBMQU5FEAUSDQoJQkFTRVJPQk9UEAYq5QQKBkJ1ZmZJZBIT",
            "Cg9JTlZBTElEX0JVRkZfSUQQABIZChVBRERfSFBfQ09OVF9QQ1RfQlVGRjEQ",
            "ARIVChFSRVNUT1JFX1BDVF9CVUZGMhACEhkKFUFERF9IUF9DT05UX1BDVF9C",
            "VUZGMxADEhQKEFNVQl9BRF9QQ1RfQlVGRjQQBBIUChBJTlZJTkNJQkxFX0JV",
            "RkY1EAUSEwoPU1VCX0RFRl9ERUJVRkY2EAYSEwoPU1VCX0RFRl9ERUJVRkY3",
            "EAcSEgoOQklHX1JVTkVfQlVGRjgQCBISCg5CSUdfUlVORV9CVUZGORAJEhwK",
            "GEFDQ19DT09MX1JBVEVfUENUX0JVRkYxMBAKEhkKFURFQVRIX0RVUkFUSU9O",
            "X0JVRkYxMRALEhUKEUlOVklOQ0lCTEVfQlVGRjEyEAwSFQoRU1VCX0FEX1BD",
            "VF9CVUZGMTMQDRIYChRJQ1JBX0JJR19SVU5FX0JVRkYxNBAOEhkKFUlDUkFf",
            "U1VCX0RFRl9ERUJVRkYxNRAPEhAKDEdJRERZX0JVRkYxNhAQEhUKEUlOVklO",
            "Q0lCTEVfQlVGRjE3EBESFQoRU1VCX0FEX1BDVF9CVUZGMTgQEhIVChFJTlZJ",
            "TkNJQkxFX0JVRkYxORATEhUKEVNVQl9BRF9QQ1RfQlVGRjIwEBQSFQoRU1VC",
            "X0FEX1BDVF9CVUZGMjEQFRIVChFTVUJfQURfUENUX0JVRkYyMhAWEhUKEUlO",
            "VklOQ0lCTEVfQlVGRjIzEBcSFQoRSU5WSU5DSUJMRV9CVUZGMjQQGBIVChFT",
            "VUJfQURfUENUX0JVRkYyNRAZQgWqAgJPQmIGcHJvdG8z"));
      // FromGeneratedCode pairs the type map with the decoded descriptor by position, not by name.
      // The four enum types match the file's top-level enums in order, each message entry matches
      // the next message in the bytes, and each property-name array matches that message's fields
      // in order. For example, the Role entry lists 27 names starting with Hp, so Role's first
      // field maps to the Hp property and its descriptor needs 27 fields to line up. The empty
      // dependency array means every type a field refers to must be declared in these same bytes.
      // The null arguments mean no oneof groups and no nested messages.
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
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameScheduleResponse), global::OB.GameScheduleResponse.Parser, new[]{ "Status", "Division", "MatchType", "Category", "GameId", "Round", "TotalRound", "GameStatus", "RedScore", "BlueScore", "Records", "RedTeam", "BlueTeam" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultRequest), global::OB.GameResultRequest.Parser, new[]{ "GameId", "Criterion", "StartTime", "DurationTime", "GameCountdown", "GameStatus", "GameOrder", "WinnerTeamId", "Token", "IcraScore", "GameModel", "BlueTeam", "RedTeam" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultResponse), global::OB.GameResultResponse.Parser, new[]{ "Status" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultDataRequest), global::OB.GameResultDataRequest.Parser, new[]{ "GameId", "BlueTeamData", "RedTeamData", "ResultAdvantageGraph" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameResultDataResponse), global::OB.GameResultDataResponse.Parser, new[]{ "Status" }, null, null, null)
          }));
    }
    #endregion
  }
}
#endregion Designer generated code
