// TzGUI ist der Name, unter dem die Datenansichten des Clients (015 TzDataViewManager: TzGUI.UI) PelriDor ansprechen.
global using TzGUI = PelriDor;
