using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using Google.Protobuf;
using Google.Protobuf.Collections;
using Google.Protobuf.Reflection;

namespace GrpcServiceCalbetoInventor
{
    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class HistorySaveResponse : IMessage<HistorySaveResponse>, IMessage, IEquatable<HistorySaveResponse>, IDeepCloneable<HistorySaveResponse>, IBufferMessage
    {
        private static readonly MessageParser<HistorySaveResponse> _parser = new MessageParser<HistorySaveResponse>(() => new HistorySaveResponse());
        private static readonly FieldCodec<DocumentCoincidences> _repeated_coincidences_codec = FieldCodec.ForMessage(26u, DocumentCoincidences.Parser);
        private static readonly FieldCodec<string> _repeated_documentNamesAdded_codec = FieldCodec.ForString(34u);
        private static readonly FieldCodec<string> _repeated_documentNamesRemoved_codec = FieldCodec.ForString(42u);

        public const int CountOkFieldNumber = 1;
        public const int CountErrorsFieldNumber = 2;
        public const int CoincidencesFieldNumber = 3;
        public const int DocumentNamesAddedFieldNumber = 4;
        public const int DocumentNamesRemovedFieldNumber = 5;
        public const int DocumentNamesAdded2FieldNumber = 6;
        public const int DocumentNamesRemoved2FieldNumber = 7;

        private UnknownFieldSet _unknownFields;
        private ulong countOk_;
        private ulong countErrors_;
        private readonly RepeatedField<DocumentCoincidences> coincidences_ = new RepeatedField<DocumentCoincidences>();
        private readonly RepeatedField<string> documentNamesAdded_ = new RepeatedField<string>();
        private readonly RepeatedField<string> documentNamesRemoved_ = new RepeatedField<string>();
        private string documentNamesAdded2_ = "";
        private string documentNamesRemoved2_ = "";

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<HistorySaveResponse> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return GreetReflection.Descriptor.MessageTypes[0]; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public HistorySaveResponse()
        {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public HistorySaveResponse(HistorySaveResponse other) : this()
        {
            countOk_ = other.countOk_;
            countErrors_ = other.countErrors_;
            coincidences_ = other.coincidences_.Clone();
            documentNamesAdded_ = other.documentNamesAdded_.Clone();
            documentNamesRemoved_ = other.documentNamesRemoved_.Clone();
            documentNamesAdded2_ = other.documentNamesAdded2_;
            documentNamesRemoved2_ = other.documentNamesRemoved2_;
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public HistorySaveResponse Clone()
        {
            return new HistorySaveResponse(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public ulong CountOk
        {
            get { return countOk_; }
            set { countOk_ = value; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public ulong CountErrors
        {
            get { return countErrors_; }
            set { countErrors_ = value; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<DocumentCoincidences> Coincidences
        {
            get { return coincidences_; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<string> DocumentNamesAdded
        {
            get { return documentNamesAdded_; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<string> DocumentNamesRemoved
        {
            get { return documentNamesRemoved_; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string DocumentNamesAdded2
        {
            get { return documentNamesAdded2_; }
            set { documentNamesAdded2_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string DocumentNamesRemoved2
        {
            get { return documentNamesRemoved2_; }
            set { documentNamesRemoved2_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as HistorySaveResponse);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(HistorySaveResponse other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (CountOk != other.CountOk) return false;
            if (CountErrors != other.CountErrors) return false;
            if (!coincidences_.Equals(other.coincidences_)) return false;
            if (!documentNamesAdded_.Equals(other.documentNamesAdded_)) return false;
            if (!documentNamesRemoved_.Equals(other.documentNamesRemoved_)) return false;
            if (DocumentNamesAdded2 != other.DocumentNamesAdded2) return false;
            if (DocumentNamesRemoved2 != other.DocumentNamesRemoved2) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (CountOk != 0UL) hash ^= CountOk.GetHashCode();
            if (CountErrors != 0UL) hash ^= CountErrors.GetHashCode();
            hash ^= coincidences_.GetHashCode();
            hash ^= documentNamesAdded_.GetHashCode();
            hash ^= documentNamesRemoved_.GetHashCode();
            if (DocumentNamesAdded2.Length != 0) hash ^= DocumentNamesAdded2.GetHashCode();
            if (DocumentNamesRemoved2.Length != 0) hash ^= DocumentNamesRemoved2.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (CountOk != 0UL)
            {
                output.WriteRawTag(8);
                output.WriteUInt64(CountOk);
            }
            if (CountErrors != 0UL)
            {
                output.WriteRawTag(16);
                output.WriteUInt64(CountErrors);
            }
            coincidences_.WriteTo(ref output, _repeated_coincidences_codec);
            documentNamesAdded_.WriteTo(ref output, _repeated_documentNamesAdded_codec);
            documentNamesRemoved_.WriteTo(ref output, _repeated_documentNamesRemoved_codec);
            if (DocumentNamesAdded2.Length != 0)
            {
                output.WriteRawTag(50);
                output.WriteString(DocumentNamesAdded2);
            }
            if (DocumentNamesRemoved2.Length != 0)
            {
                output.WriteRawTag(58);
                output.WriteString(DocumentNamesRemoved2);
            }
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (CountOk != 0UL)
            {
                size += 1 + CodedOutputStream.ComputeUInt64Size(CountOk);
            }
            if (CountErrors != 0UL)
            {
                size += 1 + CodedOutputStream.ComputeUInt64Size(CountErrors);
            }
            size += coincidences_.CalculateSize(_repeated_coincidences_codec);
            size += documentNamesAdded_.CalculateSize(_repeated_documentNamesAdded_codec);
            size += documentNamesRemoved_.CalculateSize(_repeated_documentNamesRemoved_codec);
            if (DocumentNamesAdded2.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(DocumentNamesAdded2);
            }
            if (DocumentNamesRemoved2.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(DocumentNamesRemoved2);
            }
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(HistorySaveResponse other)
        {
            if (other == null)
            {
                return;
            }
            if (other.CountOk != 0UL)
            {
                CountOk = other.CountOk;
            }
            if (other.CountErrors != 0UL)
            {
                CountErrors = other.CountErrors;
            }
            coincidences_.Add(other.coincidences_);
            documentNamesAdded_.Add(other.documentNamesAdded_);
            documentNamesRemoved_.Add(other.documentNamesRemoved_);
            if (other.DocumentNamesAdded2.Length != 0)
            {
                DocumentNamesAdded2 = other.DocumentNamesAdded2;
            }
            if (other.DocumentNamesRemoved2.Length != 0)
            {
                DocumentNamesRemoved2 = other.DocumentNamesRemoved2;
            }
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                if ((tag & 7) == 4)
                {
                    return;
                }
                switch (tag)
                {
                    case 8:
                        CountOk = input.ReadUInt64();
                        break;
                    case 16:
                        CountErrors = input.ReadUInt64();
                        break;
                    case 26:
                        coincidences_.AddEntriesFrom(ref input, _repeated_coincidences_codec);
                        break;
                    case 34:
                        documentNamesAdded_.AddEntriesFrom(ref input, _repeated_documentNamesAdded_codec);
                        break;
                    case 42:
                        documentNamesRemoved_.AddEntriesFrom(ref input, _repeated_documentNamesRemoved_codec);
                        break;
                    case 50:
                        DocumentNamesAdded2 = input.ReadString();
                        break;
                    case 58:
                        DocumentNamesRemoved2 = input.ReadString();
                        break;
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }

    [DebuggerDisplay("{ToString(),nq}")]
    public sealed class HistorySaveRequest : IMessage<HistorySaveRequest>, IMessage, IEquatable<HistorySaveRequest>, IDeepCloneable<HistorySaveRequest>, IBufferMessage
    {
        private static readonly MessageParser<HistorySaveRequest> _parser = new MessageParser<HistorySaveRequest>(() => new HistorySaveRequest());
        private static readonly FieldCodec<HistoryRowToSave> _repeated_activeDocuments_codec = FieldCodec.ForMessage(26u, HistoryRowToSave.Parser);
        private static readonly FieldCodec<HistoryRowToSave> _repeated_passiveDocuments_codec = FieldCodec.ForMessage(34u, HistoryRowToSave.Parser);

        public const int UserNameFieldNumber = 1;
        public const int InventorWindowSessionStringHexFieldNumber = 2;
        public const int ActiveDocumentsFieldNumber = 3;
        public const int PassiveDocumentsFieldNumber = 4;

        private UnknownFieldSet _unknownFields;
        private string userName_ = "";
        private string inventorWindowSessionStringHex_ = "";
        private readonly RepeatedField<HistoryRowToSave> activeDocuments_ = new RepeatedField<HistoryRowToSave>();
        private readonly RepeatedField<HistoryRowToSave> passiveDocuments_ = new RepeatedField<HistoryRowToSave>();

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageParser<HistorySaveRequest> Parser
        {
            get { return _parser; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public static MessageDescriptor Descriptor
        {
            get { return GreetReflection.Descriptor.MessageTypes[1]; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        MessageDescriptor IMessage.Descriptor
        {
            get { return Descriptor; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public HistorySaveRequest()
        {
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public HistorySaveRequest(HistorySaveRequest other) : this()
        {
            userName_ = other.userName_;
            inventorWindowSessionStringHex_ = other.inventorWindowSessionStringHex_;
            activeDocuments_ = other.activeDocuments_.Clone();
            passiveDocuments_ = other.passiveDocuments_.Clone();
            _unknownFields = UnknownFieldSet.Clone(other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public HistorySaveRequest Clone()
        {
            return new HistorySaveRequest(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string UserName
        {
            get { return userName_; }
            set { userName_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public string InventorWindowSessionStringHex
        {
            get { return inventorWindowSessionStringHex_; }
            set { inventorWindowSessionStringHex_ = ProtoPreconditions.CheckNotNull(value, "value"); }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<HistoryRowToSave> ActiveDocuments
        {
            get { return activeDocuments_; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public RepeatedField<HistoryRowToSave> PassiveDocuments
        {
            get { return passiveDocuments_; }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override bool Equals(object other)
        {
            return Equals(other as HistorySaveRequest);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public bool Equals(HistorySaveRequest other)
        {
            if (ReferenceEquals(other, null))
            {
                return false;
            }
            if (ReferenceEquals(other, this))
            {
                return true;
            }
            if (UserName != other.UserName) return false;
            if (InventorWindowSessionStringHex != other.InventorWindowSessionStringHex) return false;
            if (!activeDocuments_.Equals(other.activeDocuments_)) return false;
            if (!passiveDocuments_.Equals(other.passiveDocuments_)) return false;
            return Equals(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override int GetHashCode()
        {
            int hash = 1;
            if (UserName.Length != 0) hash ^= UserName.GetHashCode();
            if (InventorWindowSessionStringHex.Length != 0) hash ^= InventorWindowSessionStringHex.GetHashCode();
            hash ^= activeDocuments_.GetHashCode();
            hash ^= passiveDocuments_.GetHashCode();
            if (_unknownFields != null)
            {
                hash ^= _unknownFields.GetHashCode();
            }
            return hash;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public override string ToString()
        {
            return JsonFormatter.ToDiagnosticString(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void WriteTo(CodedOutputStream output)
        {
            output.WriteRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalWriteTo(ref WriteContext output)
        {
            if (UserName.Length != 0)
            {
                output.WriteRawTag(10);
                output.WriteString(UserName);
            }
            if (InventorWindowSessionStringHex.Length != 0)
            {
                output.WriteRawTag(18);
                output.WriteString(InventorWindowSessionStringHex);
            }
            activeDocuments_.WriteTo(ref output, _repeated_activeDocuments_codec);
            passiveDocuments_.WriteTo(ref output, _repeated_passiveDocuments_codec);
            if (_unknownFields != null)
            {
                _unknownFields.WriteTo(ref output);
            }
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public int CalculateSize()
        {
            int size = 0;
            if (UserName.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(UserName);
            }
            if (InventorWindowSessionStringHex.Length != 0)
            {
                size += 1 + CodedOutputStream.ComputeStringSize(InventorWindowSessionStringHex);
            }
            size += activeDocuments_.CalculateSize(_repeated_activeDocuments_codec);
            size += passiveDocuments_.CalculateSize(_repeated_passiveDocuments_codec);
            if (_unknownFields != null)
            {
                size += _unknownFields.CalculateSize();
            }
            return size;
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(HistorySaveRequest other)
        {
            if (other == null)
            {
                return;
            }
            if (other.UserName.Length != 0)
            {
                UserName = other.UserName;
            }
            if (other.InventorWindowSessionStringHex.Length != 0)
            {
                InventorWindowSessionStringHex = other.InventorWindowSessionStringHex;
            }
            activeDocuments_.Add(other.activeDocuments_);
            passiveDocuments_.Add(other.passiveDocuments_);
            _unknownFields = UnknownFieldSet.MergeFrom(_unknownFields, other._unknownFields);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        public void MergeFrom(CodedInputStream input)
        {
            input.ReadRawMessage(this);
        }

        [DebuggerNonUserCode]
        [GeneratedCode("protoc", null)]
        void IBufferMessage.InternalMergeFrom(ref ParseContext input)
        {
            uint tag;
            while ((tag = input.ReadTag()) != 0)
            {
                if ((tag & 7) == 4)
                {
                    return;
                }
                switch (tag)
                {
                    case 10:
                        UserName = input.ReadString();
                        break;
                    case 18:
                        InventorWindowSessionStringHex = input.ReadString();
                        break;
                    case 26:
                        activeDocuments_.AddEntriesFrom(ref input, _repeated_activeDocuments_codec);
                        break;
                    case 34:
                        passiveDocuments_.AddEntriesFrom(ref input, _repeated_passiveDocuments_codec);
                        break;
                    default:
                        _unknownFields = UnknownFieldSet.MergeFieldFrom(_unknownFields, ref input);
                        break;
                }
            }
        }
    }
}
