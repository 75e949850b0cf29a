// NewtonsoftJson ist in IxtaVik der Alias für Newtonsoft.Json (NewtonsoftJson.JsonConvert, NewtonsoftJson.JsonSerializerSettings).
global using NewtonsoftJson = Newtonsoft.Json;
