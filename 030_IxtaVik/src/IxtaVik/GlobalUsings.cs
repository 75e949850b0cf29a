// NewtonsoftJson ist in IxtaVik der Alias für Newtonsoft.Json (NewtonsoftJson.JsonConvert, NewtonsoftJson.JsonSerializerSettings).
global using NewtonsoftJson = Newtonsoft.Json;
// TzGUI ist der Name, unter dem die Datenansichten des Clients (015 TzDataViewManager: TzGUI.UI) PelriDor ansprechen.
global using TzGUI = PelriDor;
