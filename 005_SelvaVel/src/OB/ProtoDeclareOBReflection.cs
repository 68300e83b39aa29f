/*
 * Builds the protobuf file descriptor for the OB schema once per process and publishes it through
 * Descriptor. The static constructor first decodes an embedded Base64 text into serialized
 * descriptor bytes. It then passes those bytes to FileDescriptor.FromGeneratedCode, along with a
 * table that pairs each schema enum and message with its CLR type, its static Parser and its
 * property names. The dependency array is empty, so this schema relies on no other descriptor
 * files. All state is the single static descriptor field, which is written once during type
 * initialization and only read afterwards.
 */
#pragma warning disable 1591, 0612, 3021
#region Designer generated code

using pb = global::Google.Protobuf;
using pbc = global::Google.Protobuf.Collections;
using pbr = global::Google.Protobuf.Reflection;
using scg = global::System.Collections.Generic;
namespace OB {
  /// <summary>Holder for reflection information generated from ProtoDeclare_OB.proto</summary>
  public static class ProtoDeclareOBReflection {

    #region Descriptor
    /// <summary>File descriptor for ProtoDeclare_OB.proto</summary>
    public static pbr::FileDescriptor Descriptor {
      // The first read of this property triggers the static constructor, so no caller can see the
      // field before it is assigned. If that constructor threw, every later access throws
      // TypeInitializationException rather than returning null. Two examples of such a failure are
      // a malformed Base64 chunk and a property name that does not match the descriptor.
      get { return descriptor; }
    }
    /// <summary>
    /// Assigned only inside the static constructor and never changed afterwards in this class. The
    /// one FileDescriptor instance it holds is shared by every caller of Descriptor, so no caller
    /// should mutate it or expect a fresh copy.
    /// </summary>
    private static pbr::FileDescriptor descriptor;

    /// <summary>
    /// The runtime runs this constructor at most once, before the first access to any static
    /// member, and blocks other threads until it finishes. Concurrent first reads of Descriptor
    /// therefore wait for one shared initialization instead of building competing descriptors. The
    /// two steps below must stay in this order, because FromGeneratedCode can only parse bytes that
    /// have already been decoded.
    /// </summary>
    static ProtoDeclareOBReflection() {
      // The chunks are concatenated into one Base64 string before decoding, so the line breaks
      // have no effect on the decoded bytes. Convert.FromBase64String throws FormatException on an
      // invalid character or on a total length that is not a multiple of four. Changing any single
      // chunk can therefore break type initialization. The decoded bytes are a serialized
      // descriptor that must agree, message by message and field by field, with the CLR type table
      // passed below.
      byte[] descriptorData = global::System.Convert.FromBase64String(
          string.Concat(
            "ChVQcm90b0RlY2xhcmVfT0IucHJvdG8SAk9CIucBCgZHYW1lSHASIwoLZ2Ft",
            "ZV9zdGF0dXMYASABKA4yDi5PQi5HYW1lU3RhdHVzEhYKDmdhbWVfY291bnRk",
            "b3duGAIgASgFEhQKDHBhdXNlX3N0YXR1cxgDIAEoCBIjCg1yZWRfdGVhbV9k",
            "YXRhGAQgASgLMgwuT0IuVGVhbURhdGESJAoOYmx1ZV90ZWFtX2RhdGEYBSAB",
            "KAsyDC5PQi5UZWFtRGF0YRIRCglwYXNzX3RpbWUYBiABKAISFQoNbWFqb3Jf",
            "dmVyc2lvbhgHIAEoBRIVCg1taW5vcl92ZXJzaW9uGAggASgFIiwKCEJ1ZmZT",
            "bG90EiAKCmJ1ZmZfYXJyYXkYASADKAsyDC5PQi5CdWZmSXRlbSJECghCdWZm",
            "SXRlbRIbCgdidWZmX2lkGAEgASgOMgouT0IuQnVmZklkEg8KB2NkX3RpbWUY",
            "AiABKAUSCgoCaHAYAyABKAUirAUKBFJvbGUSCgoCaHAYASABKAUSFgoEdHlw",
            "ZRgCIAEoDjIILk9CLlR5cGUSCQoBeBgDIAEoAhIJCgF5GAQgASgCEgkKAXoY",
            "BSABKAISDwoHY29tcGFzcxgGIAEoAhIOCgZzdGF0dXMYByABKAUSEAoIcm9i",
            "b3RfaWQYCCABKAUSDgoGZml4X2hwGAkgASgFEg8KB2N1cl9leHAYCiABKAIS",
            "DwoHZml4X2V4cBgLIAEoAhINCgVsZXZlbBgMIAEoBRISCgpjb25uX3N0YXRl",
            "GA0gASgIEhIKCmpvaW5fc3RhdGUYDiABKAgSFgoOc3Vydml2YWxfc3RhdGUY",
            "DyABKAgSLwoPZGVhdGhfc3ViX3N0YXRlGBAgASgOMhYuT0IuUm9sZS5EZWF0",
            "aFN1YlN0YXRlEhcKD2J5X2F0dGFja190b3RhbBgRIAEoBRIRCgltdXJkZXJf",
            "aWQYEiABKAUSHwoJYnVmZl9zbG90GBMgASgLMgwuT0IuQnVmZlNsb3QSEQoJ",
            "c2hvb3RfbnVtGBQgASgFEhAKCGtpbGxfbnVtGBUgASgFEhAKCGRlYWRfbnVt",
            "GBYgASgFEhIKCmFzc2lzdF9udW0YFyABKAUSJwoRdGVhbV9pZF9vZl9tdXJk",
            "ZXIYGCABKA4yDC5PQi5UZWFtVHlwZRIXCg9idWxsZXRfY2FwYWNpdHkYGSAB",
            "KAUSDgoGZW5lcmd5GBogASgFEhYKDmVuZXJneV9jZF90aW1lGBsgASgCIngK",
            "DURlYXRoU3ViU3RhdGUSGwoXSU5WQUxJRF9ERUFUSF9TVUJfU1RBVEUQABIM",
            "CghSRUxJVklORxAFEg4KCkNBTl9SRUxJVkUQBhISCg5ERUFUSF9JTlRFUlZB",
            "TBAHEhgKFERFQVRIX0JZX1NFUlZFUl9LSUxMEAgiXAoIVGVhbURhdGESFwoF",
            "cm9sZXMYASADKAsyCC5PQi5Sb2xlEhYKBHJ1bmUYAiABKAsyCC5PQi5SdW5l",
            "Eh8KCXRlYW1faW5mbxgDIAEoCzIMLk9CLlRlYW1JbmZvIpoCCgRSdW5lEh8K",
            "BnN0YXR1cxgBIAEoDjIPLk9CLlJ1bmUuU3RhdHVzEhsKBHR5cGUYAiABKA4y",
            "DS5PQi5SdW5lLlR5cGUSHQoFcm91bmQYAyABKA4yDi5PQi5SdW5lLlJvdW5k",
            "IkIKBlN0YXR1cxILCgdESVNBQkxFEAASDQoJQVZBSUxBQkxFEAESDgoKQUNU",
            "SVZBVElORxACEgwKCEFDSElFVkVEEAMiJAoEVHlwZRIOCgpTTUFMTF9SVU5F",
            "EAASDAoIQklHX1JVTkUQASJLCgVSb3VuZBIRCg1JTlZBTElEX1JPVU5EEAAS",
            "BwoDT05FEAESBwoDVFdPEAISCQoFVEhSRUUQAxIICgRGT1VSEAQSCAoERklW",
            "RRAFIuoBCghUZWFtSW5mbxISCgpjdXJyZW50X2hwGAEgASgFEhYKDndhcm5p",
            "bmcxX2NvdW50GAIgASgFEhYKDndhcm5pbmcyX2NvdW50GAMgASgFEhIKCnRv",
            "dGFsX2h1cnQYBCABKAUSDQoFc2NvcmUYBSABKAUSEAoIa2lsbF9udW0YBiAB",
            "KAUSFAoMYmlnX3J1bmVfbnVtGAcgASgFEhYKDnNtYWxsX3J1bmVfbnVtGAgg",
            "ASgFEhEKCXNob290X251bRgJIAEoBRIQCghkZWFkX251bRgKIAEoBRISCgph",
            "c3Npc3RfbnVtGAsgASgFIuYBChFIcENoYW5nZURldGFpbFBjdBIRCglieV9h",
            "dHRhY2sYASABKAISFAoMYnlfb3ZlcnNwZWVkGAIgASgCEhMKC2J5X292ZXJm",
            "cmVxGAMgASgCEhQKDGJ5X292ZXJwb3dlchgEIAEoAhITCgtieV9vdmVyaGVh",
            "dBgFIAEoAhIZChFieV9tb2R1bGVfb2ZmbGluZRgGIAEoAhIRCglieV9wdW5p",
            "c2gYByABKAISDwoHYnlfa2lsbBgIIAEoAhIQCghieV9jcmFzaBgJIAEoAhIX",
            "Cg9ieV93aWZpX29mZmxpbmUYCiABKAIi0QEKDEdhbWVTY2hlZHVsZRISCgpi",
            "bHVlX3Njb3JlGAEgASgFEiIKCWJsdWVfdGVhbRgCIAEoCzIPLk9CLlRlYW1N",
            "ZXNzYWdlEg8KB2dhbWVfaWQYAyABKAUSEQoJcmVkX3Njb3JlGAQgASgFEiEK",
            "CHJlZF90ZWFtGAUgASgLMg8uT0IuVGVhbU1lc3NhZ2USDQoFcm91bmQYBiAB",
            "KAUSDQoFc3RhZ2UYByABKAkSEwoLdG90YWxfcm91bmQYCCABKAUSDwoHcmVj",
            "b3JkcxgJIAMoBSJxCgtUZWFtTWVzc2FnZRIUCgxjb2xsZWdlX2xvZ28YASAB",
            "KAkSFAoMY29sbGVnZV9uYW1lGAIgASgJEgwKBGRyYXcYAyABKAkSDgoGZW1i",
            "bGVtGAQgASgJEgoKAmlkGAUgASgFEgwKBG5hbWUYBiABKAki9QEKBUV2ZW50",
            "EikKDndhcm5pbmdfbm90aWZ5GAEgASgLMhEuT0IuV2FybmluZ05vdGlmeRIw",
            "ChJyb2JvdF9kZWF0aF9ub3RpZnkYAiABKAsyFC5PQi5Sb2JvdERlYXRoTm90",
            "aWZ5EicKDXJ1bmVfYWNoaWV2ZWQYAyABKAsyEC5PQi5SdW5lQWNoaWV2ZWQS",
            "JwoNcm9ib3RfdXBncmFkZRgEIAEoCzIQLk9CLlJvYm90VXBncmFkZRI9Chli",
            "YXNlX2xvc3RfaW52aW5jaWJsZV9idWZmGAUgASgLMhouT0IuQmFzZUxvc3RJ",
            "blZpbmNpYmxlQnVmZiJuCgxSb2JvdFVwZ3JhZGUSEAoIcm9ib3RfaWQYASAB",
            "KAUSFQoNY3VycmVudF9sZXZlbBgCIAEoBRIdCgd0ZWFtX2lkGAMgASgOMgwu",
            "T0IuVGVhbVR5cGUSFgoEdHlwZRgEIAEoDjIILk9CLlR5cGUifQoNV2Fybmlu",
            "Z05vdGlmeRIMCgR0eXBlGAEgASgFEh0KB3RlYW1faWQYAiABKA4yDC5PQi5U",
            "ZWFtVHlwZRIQCghyb2JvdF9pZBgDIAEoBRIPCgdpc190ZWFtGAQgASgIEhwK",
            "CnJvYm90X3R5cGUYBSABKA4yCC5PQi5UeXBlIt0EChBSb2JvdERlYXRoTm90",
            "aWZ5EhAKCHJvYm90X2lkGAEgASgFEhQKDGRlYXRoX3JlYXNvbhgCIAEoBRIt",
            "CgludGhfYmxvb2QYAyABKA4yGi5PQi5Sb2JvdERlYXRoTm90aWZ5LkJsb29k",
            "EiUKBmRldGFpbBgEIAEoCzIVLk9CLkhwQ2hhbmdlRGV0YWlsUGN0EhEKCW11",
            "cmRlcl9pZBgFIAEoBRI1CgthY2hpZXZlbWVudBgGIAEoDjIgLk9CLlJvYm90",
            "RGVhdGhOb3RpZnkuQWNoaWV2ZW1lbnQSHQoHdGVhbV9pZBgHIAEoDjIMLk9C",
            "LlRlYW1UeXBlEicKEXRlYW1faWRfb2ZfbXVyZGVyGAggASgOMgwuT0IuVGVh",
            "bVR5cGUSGwoHYXNzaXN0cxgJIAMoCzIKLk9CLkFzc2lzdBIiChBkZWF0aF9y",
            "b2JvdF90eXBlGAogASgOMgguT0IuVHlwZRIjChFtdXJkZXJfcm9ib3RfdHlw",
            "ZRgLIAEoDjIILk9CLlR5cGUieAoFQmxvb2QSEQoNQkxPT0RfSU5WQUxJRBAA",
            "Eg0KCUJMT09EX09ORRABEg0KCUJMT09EX1RXTxACEg8KC0JMT09EX1RIUkVF",
            "EAMSDgoKQkxPT0RfRk9VUhAEEg4KCkJMT09EX0ZJVkUQBRINCglCTE9PRF9T",
            "SVgQBiJZCgtBY2hpZXZlbWVudBIXChNJTlZBTElEX0FDSElFVkVNRU5UEAAS",
            "FwoTQUNFX0FDSElFVkVNRU5UX1JFRBABEhgKFEFDRV9BQ0hJRVZFTUVOVF9C",
            "TFVFEAIiUQoGQXNzaXN0EhAKCHJvYm90X2lkGAEgASgFEh0KB3RlYW1faWQY",
            "AiABKA4yDC5PQi5UZWFtVHlwZRIWCgR0eXBlGAMgASgOMgguT0IuVHlwZSIk",
            "CgNBY2USHQoHdGVhbV9pZBgBIAEoDjIMLk9CLlRlYW1UeXBlIkEKDFJ1bmVB",
            "Y2hpZXZlZBIdCgd0ZWFtX2lkGAEgASgOMgwuT0IuVGVhbVR5cGUSEgoKcnVu",
            "ZV9tb2RlbBgCIAEoBSJMChZCYXNlTG9zdEluVmluY2libGVCdWZmEh0KB3Rl",
            "YW1faWQYASABKA4yDC5PQi5UZWFtVHlwZRITCgtsb3N0X3JlYXNvbhgCIAEo",
            "BSKzAgoMR2FtZU92ZXJEYXRhEg8KB2dhbWVfaWQYASABKAUSEQoJY3JpdGVy",
            "aW9uGAIgASgFEhIKCnN0YXJ0X3RpbWUYAyABKAkSFQoNZHVyYXRpb25fdGlt",
            "ZRgEIAEoBRIWCg5nYW1lX2NvdW50ZG93bhgFIAEoBRITCgtnYW1lX3N0YXR1",
            "cxgGIAEoCRISCgpnYW1lX29yZGVyGAcgASgFEiQKDndpbm5lcl90ZWFtX2lk",
            "GAggASgOMgwuT0IuVGVhbVR5cGUSEwoLdG90YWxfcm91bmQYCSABKAUSDwoH",
            "cmVjb3JkcxgKIAMoBRIjCglibHVlX3RlYW0YCyABKAsyEC5PQi5HYW1lT3Zl",
            "ckluZm8SIgoIcmVkX3RlYW0YDCABKAsyEC5PQi5HYW1lT3ZlckluZm8ijQEK",
            "DEdhbWVPdmVySW5mbxIPCgdiYXNlX2hwGAEgASgFEhQKDHRvdGFsX2RhbWFn",
            "ZRgCIAEoBRIQCgh0b3RhbF9ocBgDIAEoBRIdCgd0ZWFtX2lkGAQgASgOMgwu",
            "T0IuVGVhbVR5cGUSEQoJc2VudHJ5X2hwGAUgASgFEhIKCm91dHBvc3RfaHAY",
            "BiABKAUisgEKDlJlc3VsdERhdGFJbmZvEg8KB2dhbWVfaWQYASABKAUSKgoO",
            "Ymx1ZV90ZWFtX2RhdGEYAiABKAsyEi5PQi5SZXN1bHRUZWFtSW5mbxIpCg1y",
            "ZWRfdGVhbV9kYXRhGAMgASgLMhIuT0IuUmVzdWx0VGVhbUluZm8SOAoWcmVz",
            "dWx0X2FkdmFudGFnZV9ncmFwaBgEIAEoCzIYLk9CLlJlc3VsdEFkdmFudGFn",
            "ZUdyYXBoIi8KFFJlc3VsdEFkdmFudGFnZUdyYXBoEhcKD2FkdmFudGFnZV9n",
            "cmFwaBgBIAMoBSKOBAoOUmVzdWx0VGVhbUluZm8SDQoFc2NvcmUYASABKAUS",
            "EgoKY3VycmVudF9ocBgCIAEoBRIQCgh0b3RhbF9ocBgDIAEoBRIQCgh3YXJu",
            "aW5nMRgEIAEoBRIQCgh3YXJuaW5nMhgFIAEoBRISCgpraWxsX2NvdW50GAYg",
            "ASgFEhgKEHNtYWxsX3J1bmVfY291bnQYByABKAUSFgoOYmlnX3J1bmVfY291",
            "bnQYCCABKAUSDAoEaGl0cxgJIAEoBRIPCgd0ZWFtX2lkGAogASgFEiAKBXJv",
            "bGVzGAsgAygLMhEuT0IuUm9ib3REYXRhSW5mbxIRCglzaG9vdF9udW0YDCAB",
            "KAUSEgoKcmVib3JuX251bRgNIAEoBRISCgphc3Npc3RfbnVtGA4gASgFEhAK",
            "CGRlYWRfbnVtGA8gASgFEg8KB2hpdF9udW0YECABKAUSFAoMc21hbGxfYnVs",
            "bGV0GBEgASgFEhIKCmJpZ19idWxsZXQYEiABKAUSEgoKdGVhbV9jb2lucxgT",
            "IAEoBRIWCg5leGNoYW5nZV9jb2lucxgUIAEoBRIbChNmaXJzdF9leGNoYW5n",
            "ZV90aW1lGBUgASgCEhUKDWdvbGRfbWluZV9udW0YFiABKAUSFwoPc2lsdmVy",
            "X21pbmVfbnVtGBcgASgFEhsKE2lzX2NhbGxfYWlyX3N1cHBvcnQYGCABKAgi",
            "tAQKDVJvYm90RGF0YUluZm8SEAoIcm9ib3RfaWQYASABKAUSHAoKcm9ib3Rf",
            "dHlwZRgCIAEoDjIILk9CLlR5cGUSDgoGY3VyX2hwGAMgASgFEg4KBm1heF9o",
            "cBgEIAEoBRIUCgxpc19jb25uZWN0ZWQYBSABKAgSEwoLZGVhZF9yZWFzb24Y",
            "BiABKAUSFAoMYmVfaGl0ZWRfdmFsGAcgASgFEhEKCXNob290X251bRgIIAEo",
            "BRIQCghraWxsX251bRgJIAEoBRIQCghkZWFkX251bRgKIAEoBRISCgphc3Np",
            "c3RfbnVtGAsgASgFEhIKCnJlYm9ybl9udW0YDCABKAUSEgoKYmlnX2J1bGxl",
            "dBgNIAEoBRIUCgxzbWFsbF9idWxsZXQYDiABKAUSEgoKc21hbGxfcnVuZRgP",
            "IAEoBRIQCghiaWdfcnVuZRgQIAEoBRISCgpyZXNjdWVfbnVtGBEgASgFEhUK",
            "DXNtYWxsX2hpdF9udW0YEiABKAUSEwoLYmlnX2hpdF9udW0YEyABKAUSGwoT",
            "aGl0X2Jhc2VfYnVsbGV0X251bRgUIAEoBRIZChFoaXRfYmFzZV9nb2xmX251",
            "bRgVIAEoBRIQCgh3YXJuaW5nMhgWIAEoBRIQCgh3YXJuaW5nMxgXIAEoBRIb",
            "CgdkYW1hZ2VzGBggAygLMgouT0IuRGFtYWdlEhEKCWxpdmVfdGltZRgZIAEo",
            "BRIXCg9oYXNfZXh0cmFfc2hvb3QYGiABKAgiqwEKBkRhbWFnZRIQCghyb2Jv",
            "dF9pZBgBIAEoBRIcCgpyb2JvdF90eXBlGAIgASgOMgguT0IuVHlwZRIfCgl0",
            "ZWFtX3R5cGUYAyABKA4yDC5PQi5UZWFtVHlwZRIVCg1idWxsZXRfZGFtYWdl",
            "GAQgASgFEhIKCmJ1bGxldF9udW0YBSABKAUSEwoLZ29sZl9kYW1hZ2UYBiAB",
            "KAUSEAoIZ29sZl9udW0YByABKAUiigIKFEdhbWVTY2hlZHVsZVJlc3BvbnNl",
            "Eg4KBnN0YXR1cxgBIAEoBRINCgVzdGFnZRgCIAEoCRIKCgJpZBgDIAEoBRIP",
            "CgdnYW1lX2lkGAQgASgFEg0KBXJvdW5kGAUgASgFEhMKC3RvdGFsX3JvdW5k",
            "GAYgASgFEhMKC2dhbWVfc3RhdHVzGAcgASgJEhEKCXJlZF9zY29yZRgIIAEo",
            "BRISCgpibHVlX3Njb3JlGAkgASgFEg8KB3JlY29yZHMYCiADKAUSIQoIcmVk",
            "X3RlYW0YCyABKAsyDy5PQi5UZWFtTWVzc2FnZRIiCglibHVlX3RlYW0YDCAB",
            "KAsyDy5PQi5UZWFtTWVzc2FnZSK7AgoRR2FtZVJlc3VsdFJlcXVlc3QSDwoH",
            "Z2FtZV9pZBgBIAEoBRIRCgljcml0ZXJpb24YAiABKAUSEgoKc3RhcnRfdGlt",
            "ZRgDIAEoCRIVCg1kdXJhdGlvbl90aW1lGAQgASgFEhYKDmdhbWVfY291bnRk",
            "b3duGAUgASgFEhMKC2dhbWVfc3RhdHVzGAYgASgJEhIKCmdhbWVfb3JkZXIY",
            "ByABKAUSFgoOd2lubmVyX3RlYW1faWQYCCABKAUSDQoFdG9rZW4YCSABKAkS",
            "EgoKaWNyYV9zY29yZRgKIAEoAhISCgpnYW1lX21vZGVsGAsgASgFEiMKCWJs",
            "dWVfdGVhbRgMIAEoCzIQLk9CLkdhbWVPdmVySW5mbxIiCghyZWRfdGVhbRgN",
            "IAEoCzIQLk9CLkdhbWVPdmVySW5mbyIkChJHYW1lUmVzdWx0UmVzcG9uc2US",
            "DgoGc3RhdHVzGAEgASgFIrkBChVHYW1lUmVzdWx0RGF0YVJlcXVlc3QSDwoH",
            "Z2FtZV9pZBgBIAEoBRIqCg5ibHVlX3RlYW1fZGF0YRgCIAEoCzISLk9CLlJl",
            "c3VsdFRlYW1JbmZvEikKDXJlZF90ZWFtX2RhdGEYAyABKAsyEi5PQi5SZXN1",
            "bHRUZWFtSW5mbxI4ChZyZXN1bHRfYWR2YW50YWdlX2dyYXBoGAQgASgLMhgu",
            "T0IuUmVzdWx0QWR2YW50YWdlR3JhcGgiKAoWR2FtZVJlc3VsdERhdGFSZXNw",
            "b25zZRIOCgZzdGF0dXMYASABKAUqlwEKCkdhbWVTdGF0dXMSFwoTSU5WQUxJ",
            "RF9HQU1FX1NUQVRVUxAAEggKBEZSRUUQARILCgdQUkVQQVJFEAISDQoJU0VM",
            "RkNIRUNLEAMSCgoGRlJFRVpFEAQSCgoGQkFUVExFEAUSEwoPQkFUVExFX1ZB",
            "TElEQVRFEAYSEgoOQkFUVExFX0NPTkZJUk0QBxIJCgVQQVVTRRAIKjkKCFRl",
            "YW1UeXBlEhAKDElOVkFMSURfVEVBTRAAEgwKCFJFRF9URUFNEAESDQoJQkxV",
            "RV9URUFNEAIqcQoEVHlwZRIQCgxJTlZBTElEX1RZUEUQABIMCghJTkZBTlRS",
            "WRABEggKBEhFUk8QAhIKCgZTQVBQRVIQAxIJCgVHVUFSRBAEEgwKCEFJUlBM",
            "QU5FEAUSDQoJQkFTRVJPQk9UEAYSCwoHT1VUUE9TVBAHKuUECgZCdWZmSWQS",
            "EwoPSU5WQUxJRF9CVUZGX0lEEAASGQoVQUREX0hQX0NPTlRfUENUX0JVRkYx",
            "EAESFQoRUkVTVE9SRV9QQ1RfQlVGRjIQAhIZChVBRERfSFBfQ09OVF9QQ1Rf",
            "QlVGRjMQAxIUChBTVUJfQURfUENUX0JVRkY0EAQSFAoQSU5WSU5DSUJMRV9C",
            "VUZGNRAFEhMKD1NVQl9ERUZfREVCVUZGNhAGEhMKD1NVQl9ERUZfREVCVUZG",
            "NxAHEhIKDkJJR19SVU5FX0JVRkY4EAgSEgoOQklHX1JVTkVfQlVGRjkQCRIc",
            "ChhBQ0NfQ09PTF9SQVRFX1BDVF9CVUZGMTAQChIZChVERUFUSF9EVVJBVElP",
            "Tl9CVUZGMTEQCxIVChFJTlZJTkNJQkxFX0JVRkYxMhAMEhUKEVNVQl9BRF9Q",
            "Q1RfQlVGRjEzEA0SGAoUSUNSQV9CSUdfUlVORV9CVUZGMTQQDhIZChVJQ1JB",
            "X1NVQl9ERUZfREVCVUZGMTUQDxIQCgxHSUREWV9CVUZGMTYQEBIVChFJTlZJ",
            "TkNJQkxFX0JVRkYxNxAREhUKEVNVQl9BRF9QQ1RfQlVGRjE4EBISFQoRSU5W",
            "SU5DSUJMRV9CVUZGMTkQExIVChFTVUJfQURfUENUX0JVRkYyMBAUEhUKEVNV",
            "Ql9BRF9QQ1RfQlVGRjIxEBUSFQoRU1VCX0FEX1BDVF9CVUZGMjIQFhIVChFJ",
            "TlZJTkNJQkxFX0JVRkYyMxAXEhUKEUlOVklOQ0lCTEVfQlVGRjI0EBgSFQoR",
            "U1VCX0FEX1BDVF9CVUZGMjUQGUIFqgICT0JiBnByb3RvMw=="));
      // FromGeneratedCode parses the bytes, links them against the empty dependency array and
      // binds the CLR types. The first array lists the top-level enums GameStatus, TeamType, Type
      // and BuffId. Each following entry binds one message to its type and Parser, and its
      // property names are matched by position to that message's fields. The oneof argument is
      // null in every entry. Nested enums appear only for Role, Rune and RobotDeathNotify; for
      // example, Rune lists Status, Type and Round in that order. Reordering any list or renaming
      // a property breaks this binding.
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
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.TeamMessage), global::OB.TeamMessage.Parser, new[]{ "CollegeLogo", "CollegeName", "Draw", "Emblem", "Id", "Name" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Event), global::OB.Event.Parser, new[]{ "WarningNotify", "RobotDeathNotify", "RuneAchieved", "RobotUpgrade", "BaseLostInvincibleBuff" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RobotUpgrade), global::OB.RobotUpgrade.Parser, new[]{ "RobotId", "CurrentLevel", "TeamId", "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.WarningNotify), global::OB.WarningNotify.Parser, new[]{ "Type", "TeamId", "RobotId", "IsTeam", "RobotType" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RobotDeathNotify), global::OB.RobotDeathNotify.Parser, new[]{ "RobotId", "DeathReason", "NthBlood", "Detail", "MurderId", "Achievement", "TeamId", "TeamIdOfMurder", "Assists", "DeathRobotType", "MurderRobotType" }, null, new[]{ typeof(global::OB.RobotDeathNotify.Types.Blood), typeof(global::OB.RobotDeathNotify.Types.Achievement) }, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Assist), global::OB.Assist.Parser, new[]{ "RobotId", "TeamId", "Type" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Ace), global::OB.Ace.Parser, new[]{ "TeamId" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RuneAchieved), global::OB.RuneAchieved.Parser, new[]{ "TeamId", "RuneModel" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.BaseLostInVincibleBuff), global::OB.BaseLostInVincibleBuff.Parser, new[]{ "TeamId", "LostReason" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameOverData), global::OB.GameOverData.Parser, new[]{ "GameId", "Criterion", "StartTime", "DurationTime", "GameCountdown", "GameStatus", "GameOrder", "WinnerTeamId", "TotalRound", "Records", "BlueTeam", "RedTeam" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameOverInfo), global::OB.GameOverInfo.Parser, new[]{ "BaseHp", "TotalDamage", "TotalHp", "TeamId", "SentryHp", "OutpostHp" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.ResultDataInfo), global::OB.ResultDataInfo.Parser, new[]{ "GameId", "BlueTeamData", "RedTeamData", "ResultAdvantageGraph" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.ResultAdvantageGraph), global::OB.ResultAdvantageGraph.Parser, new[]{ "AdvantageGraph" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.ResultTeamInfo), global::OB.ResultTeamInfo.Parser, new[]{ "Score", "CurrentHp", "TotalHp", "Warning1", "Warning2", "KillCount", "SmallRuneCount", "BigRuneCount", "Hits", "TeamId", "Roles", "ShootNum", "RebornNum", "AssistNum", "DeadNum", "HitNum", "SmallBullet", "BigBullet", "TeamCoins", "ExchangeCoins", "FirstExchangeTime", "GoldMineNum", "SilverMineNum", "IsCallAirSupport" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.RobotDataInfo), global::OB.RobotDataInfo.Parser, new[]{ "RobotId", "RobotType", "CurHp", "MaxHp", "IsConnected", "DeadReason", "BeHitedVal", "ShootNum", "KillNum", "DeadNum", "AssistNum", "RebornNum", "BigBullet", "SmallBullet", "SmallRune", "BigRune", "RescueNum", "SmallHitNum", "BigHitNum", "HitBaseBulletNum", "HitBaseGolfNum", "Warning2", "Warning3", "Damages", "LiveTime", "HasExtraShoot" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.Damage), global::OB.Damage.Parser, new[]{ "RobotId", "RobotType", "TeamType", "BulletDamage", "BulletNum", "GolfDamage", "GolfNum" }, null, null, null),
            new pbr::GeneratedClrTypeInfo(typeof(global::OB.GameScheduleResponse), global::OB.GameScheduleResponse.Parser, new[]{ "Status", "Stage", "Id", "GameId", "Round", "TotalRound", "GameStatus", "RedScore", "BlueScore", "Records", "RedTeam", "BlueTeam" }, null, null, null),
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
