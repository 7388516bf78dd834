// The other names under which the program's classes are called.
global using HP = TalveLor.WbxmlNode;
global using InfoNode = TalveLor.WbxmlNode;
global using MessageNode = TalveLor.WbxmlNode;
global using AR = TalveLor.StringTable;

global using AE = A.SyncCollectionRequest;
global using FE = A.SyncCommandsRequest;
global using EE = A.BodyPreferenceRequest;
global using BE = A.SyncEmptyElementRequest;
global using BF = A.ProvisionPolicies;
global using EF = A.EasProvisionDoc;
global using SyncCommands = A.SyncCommands;
global using SyncResponses = A.SyncResponses;
global using AccountsResponse = TalveLor.SystemInformation.OperatingSystemRecord;
global using OofMessageResponse = TalveLor.SystemInformation.OperatingSystemDetails;
global using PosSettings = TalveLor.EmailAddressesResponse;
global using AdvancedInformation = TalveLor.AppliesToInternalResponse;
global using MiscellaneousInformation = TalveLor.AppliesToExternalKnownResponse;
global using PosInformation = TalveLor.AppliesToExternalUnknownResponse;
global using DomainInformation = A.SyncEmptyElementRequest;
