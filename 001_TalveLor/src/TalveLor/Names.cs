// The hidden-string table, under the name that namespace A calls it by.
global using AR = TalveLor.StringTable;
