// Stand-in for an iOS device with UIKit and the library's native half. Not iOS: objects live in a
// table, properties are stored, delegates and data sources are asked through the callbacks that
// C# registered, and what the device's user or the OS does comes through the DRV_ functions that
// Device.cs wraps. Built with g++ -shared -fPIC; every UP_ function that the library imports is here.
#include <cstdio>
#include <cstdlib>
#include <cstring>
#include <fstream>
#include <map>
#include <set>
#include <string>
#include <vector>

using std::string;

namespace {

// ---- JSON, as much as crosses the bridge

struct J {
	char t = 'z'; // z null, b bool, n number, s string, a array, o object
	double n = 0;
	string s;
	std::vector<J> a;
	std::map<string, J> o;
};

void ws(const char*& p) { while (*p && strchr(" \t\r\n", *p)) p++; }

string str(const char*& p) {
	string r;
	for (p++; *p && *p != '"'; p++) {
		if (*p != '\\') { r += *p; continue; }
		switch (*++p) {
		case 'n': r += '\n'; break;
		case 't': r += '\t'; break;
		case 'r': r += '\r'; break;
		case 'b': r += '\b'; break;
		case 'f': r += '\f'; break;
		case 'u': {
			unsigned c = strtoul(string(p + 1, 4).c_str(), nullptr, 16);
			p += 4;
			if (c < 0x80) r += char(c);
			else if (c < 0x800) { r += char(0xC0 | c >> 6); r += char(0x80 | (c & 0x3F)); }
			else { r += char(0xE0 | c >> 12); r += char(0x80 | (c >> 6 & 0x3F)); r += char(0x80 | (c & 0x3F)); }
			break;
		}
		default: r += *p;
		}
	}
	if (*p) p++;
	return r;
}

J parse(const char*& p) {
	J j;
	ws(p);
	if (*p == '{' || *p == '[') {
		j.t = *p == '{' ? 'o' : 'a';
		char end = *p == '{' ? '}' : ']';
		for (p++, ws(p); *p && *p != end; ws(p)) {
			if (j.t == 'o') {
				string k = str(p);
				ws(p);
				p++; // ':'
				j.o[k] = parse(p);
			} else j.a.push_back(parse(p));
			ws(p);
			if (*p == ',') p++;
		}
		if (*p) p++;
	} else if (*p == '"') { j.t = 's'; j.s = str(p); }
	else if (*p == 't' || *p == 'f') { j.t = 'b'; j.n = *p == 't'; p += *p == 't' ? 4 : 5; }
	else if (*p == 'n') p += 4;
	else if (*p) { char* e; j.n = strtod(p, &e); j.t = e == p ? 'z' : 'n'; p = e; }
	return j;
}

J parse(const string& s) { const char* p = s.c_str(); return parse(p); }

string q(const string& s) {
	string r = "\"";
	for (unsigned char c : s) {
		if (c == '"' || c == '\\') { r += '\\'; r += char(c); }
		else if (c < 0x20) { char b[8]; snprintf(b, sizeof b, "\\u%04x", c); r += b; }
		else r += char(c);
	}
	return r + "\"";
}

string num(double d) { char b[32]; snprintf(b, sizeof b, "%.9g", d); return b; }

// ---- objects

struct Obj {
	string cls;
	std::map<string, string> p;    // properties, as JSON text
	std::map<string, string> h;    // selector -> callback id
	std::set<string> optionals;    // optional selectors that a delegate answers
	std::map<int, int> selected;   // a picker view's row per component
};

std::map<string, Obj> objs;
int lastId;

string in(const char* s) { return s ? s : ""; }
char* out(const string& s) { return strdup(s.c_str()); }
char* outId(const string& id) { return id.empty() ? nullptr : out(id); }

string make(const string& cls) {
	string id = std::to_string(++lastId);
	objs[id].cls = cls;
	return id;
}

string objRef(const string& id) {
	return objs.count(id) ? "{\"class\":" + q(objs[id].cls) + ",\"uuid\":" + q(id) + "}" : "null";
}

string uuidOf(const string& json) { J j = parse(json); return j.t == 'o' ? j.o["uuid"].s : ""; }
string prop(const string& id, const string& key) { return objs[id].p.count(key) ? objs[id].p[key] : "null"; }
string text(const string& id, const string& key) { return parse(prop(id, key)).s; }

// ---- calls into C#

typedef char* (*Handler)(const char* callbackUuid, const char* argsJson);
Handler handler;

J call(const string& cb, const string& args) {
	char* r = handler(cb.c_str(), args.c_str());
	J j = parse(in(r));
	free(r);
	return j;
}

// Asks the delegate or data source for a selector; false when it has no callback for it, or for
// an optional selector that it didn't add.
bool ask(const string& id, const string& sel, const string& args, J* result = nullptr, bool required = false) {
	if (!objs.count(id)) return false;
	Obj& d = objs[id];
	if (!d.h.count(sel) || d.h[sel].empty() || !(required || d.optionals.count(sel))) return false;
	J r = call(d.h[sel], args);
	if (result) *result = r;
	return true;
}

// ---- the device's state

string app, keyWindow, device, center, mainQueue, white;
std::vector<string> windows;
float level = 0.8f;
int state = 1; // Unplugged
bool monitoring;

struct Observer { string id, name, sender, cb; bool anyName; };
std::vector<Observer> observers;

struct Start {
	Start() {
		app = make("UIApplication");
		keyWindow = make("UIWindow");
		windows.push_back(keyWindow);
		objs[keyWindow].p["rootViewController"] = objRef(make("UIViewController"));
		device = make("UIDevice");
		objs[device].p["model"] = q("iPhone");
		center = make("NSNotificationCenter");
		mainQueue = make("NSOperationQueue");
		white = make("UIColor");
		for (const char* c : {"red", "green", "blue", "alpha"}) objs[white].p[c] = "1";
	}
} started;

void post(const string& name, const string& sender, const string& userInfo) {
	string note = make("NSNotification");
	objs[note].p["name"] = q(name);
	objs[note].p["object"] = objRef(sender);
	objs[note].p["userInfo"] = userInfo;
	std::vector<Observer> now = observers; // a block may add or remove observers
	for (auto& ob : now)
		if ((ob.anyName || ob.name == name) && (ob.sender.empty() || ob.sender == sender))
			call(ob.cb, "{\"note\":" + q(note) + "}");
}

// ---- picker views, asked of their data source and delegate

string pickerArgs(const string& pv, int component) {
	return "{\"pickerView\":" + q(pv) + ",\"component\":" + num(component);
}

int components(const string& pv) {
	J r;
	return ask(uuidOf(prop(pv, "dataSource")), "numberOfComponentsInPickerView:", "{\"pickerView\":" + q(pv) + "}", &r, true) ? int(r.n) : 0;
}

int rows(const string& pv, int c) {
	J r;
	return ask(uuidOf(prop(pv, "dataSource")), "pickerView:numberOfRowsInComponent:", pickerArgs(pv, c) + "}", &r, true) ? int(r.n) : 0;
}

string describe(const string& id);

string describeComponents(const string& pv) {
	string d = uuidOf(prop(pv, "delegate")), r = "[";
	for (int c = 0, n = components(pv); c < n; c++) {
		J width, height;
		r += string(c ? "," : "") + "{\"width\":" + (ask(d, "pickerView:widthForComponent:", pickerArgs(pv, c) + "}", &width) ? num(width.n) : "null")
			+ ",\"rowHeight\":" + (ask(d, "pickerView:rowHeightForComponent:", pickerArgs(pv, c) + "}", &height) ? num(height.n) : "null") + ",\"rows\":[";
		for (int row = 0, m = rows(pv, c); row < m; row++) {
			string args = pickerArgs(pv, c) + ",\"row\":" + num(row);
			J view, title;
			// A row shows the delegate's view; without one, its title.
			if (ask(d, "pickerView:viewForRow:forComponent:reusingView:", args + ",\"view\":null}", &view) && view.t == 'o')
				r += string(row ? "," : "") + describe(view.o["uuid"].s);
			else
				r += string(row ? "," : "") + (ask(d, "pickerView:titleForRow:forComponent:", args + "}", &title) && title.t == 's' ? q(title.s) : "null");
		}
		r += "]}";
	}
	return r + "]";
}

// What the device shows of an object: its class, properties and, for a picker view, its rows.
string describe(const string& id) {
	Obj& o = objs[id];
	string r = "{\"class\":" + q(o.cls) + ",\"uuid\":" + q(id);
	for (auto& kv : o.p) r += "," + q(kv.first) + ":" + kv.second;
	if (!o.optionals.empty()) {
		r += ",\"optionals\":[";
		for (auto& s : o.optionals) r += (s == *o.optionals.begin() ? "" : ",") + q(s);
		r += "]";
	}
	if (o.cls == "UIPickerView") r += ",\"components\":" + describeComponents(id);
	return r + "}";
}

} // namespace

#define EXPORT extern "C" __attribute__((visibility("default")))
#define HANDLER(fn, sel) EXPORT void fn(const char* id, const char* cb) { objs[in(id)].h[sel] = in(cb); }
#define GET_OBJECT(fn, key) EXPORT char* fn(const char* id) { return outId(uuidOf(prop(in(id), key))); }
#define SET_OBJECT(fn, key) EXPORT void fn(const char* id, const char* v) { objs[in(id)].p[key] = objRef(in(v)); }
#define SET_NUMBER(fn, key, type) EXPORT void fn(const char* id, type v) { objs[in(id)].p[key] = num(v); }

// ---- the bridge

EXPORT void UP_CallbackCache_set_handler(Handler h) { handler = h; }
EXPORT char* UP_NSObject_alloc_init(const char* cls) { return out(make(in(cls))); }

EXPORT void UP_ProtocolBase_add_optionals(const char* id, const char* json) {
	for (auto& s : parse(in(json)).a) objs[in(id)].optionals.insert(s.s);
}

// ---- Foundation

EXPORT int UP_NSError_code(const char* id) { return int(parse(prop(in(id), "code")).n); }
EXPORT char* UP_NSError_domain(const char* id) { return out(text(in(id), "domain")); }
EXPORT char* UP_NSError_localizedDescription(const char* id) { return out(text(in(id), "localizedDescription")); }
EXPORT char* UP_NSNotification_object(const char* id) { return out(prop(in(id), "object")); }
EXPORT char* UP_NSNotification_userInfo(const char* id) { return out(prop(in(id), "userInfo")); }
EXPORT char* UP_NSNotificationCenter_defaultCenter() { return out(center); }
EXPORT char* UP_NSOperationQueue_mainQueue() { return out(mainQueue); }

// Blocks run on the thread that posts, which is the main queue's here.
EXPORT char* UP_NSNotificationCenter_addObserverForName_object_queue_usingBlock_(const char*, const char* name, const char* sender, const char*, const char* block) {
	string id = make("NSObject");
	observers.push_back({id, in(name), uuidOf(in(sender)), in(block), name == nullptr});
	return out(objRef(id));
}

EXPORT void UP_NSNotificationCenter_removeObserver_(const char*, const char* observer) {
	string id = uuidOf(in(observer));
	for (size_t i = 0; i < observers.size(); i++)
		if (observers[i].id == id) observers.erase(observers.begin() + i--);
}

EXPORT char* UP_NSURL_URLWithString_(const char* s) {
	string id = make("NSURL");
	objs[id].p["absoluteString"] = q(in(s));
	return out(id);
}

// ---- UIKit

EXPORT char* UP_UIApplication_sharedApplication() { return out(app); }
EXPORT char* UP_UIApplication_get_keyWindow(const char*) { return outId(keyWindow); }

EXPORT char* UP_UIApplication_get_windows(const char*) {
	string r = "[";
	for (auto& w : windows) r += (r.size() > 1 ? "," : "") + objRef(w);
	return out(r + "]");
}

// Yes for the schemes that the device has apps for.
EXPORT int UP_UIApplication_canOpenURL_(const char*, const char* url) {
	string u = objs.count(in(url)) ? text(in(url), "absoluteString") : "", scheme = u.substr(0, u.find(':'));
	for (auto& c : scheme) c = char(tolower(c));
	return u.find(':') != string::npos && std::set<string>{"http", "https", "mailto", "tel", "sms"}.count(scheme);
}

GET_OBJECT(UP_UIWindow_get_rootViewController, "rootViewController")
EXPORT char* UP_UIColor_whiteColor() { return out(white); }

EXPORT char* UP_UIDevice_currentDevice() { return out(device); }
EXPORT char* UP_UIDevice_get_model(const char* id) { return out(text(in(id), "model")); }
EXPORT int UP_UIDevice_get_userInterfaceIdiom(const char* id) { return text(in(id), "model").rfind("iPad", 0) == 0 ? 1 : 0; }
EXPORT void UP_UIDevice_set_batteryMonitoringEnabled(const char*, int on) { monitoring = on; }
EXPORT float UP_UIDevice_get_batteryLevel(const char*) { return monitoring ? level : -1; }
EXPORT int UP_UIDevice_get_batteryState(const char*) { return monitoring ? state : 0; }

EXPORT char* UP_UITextField_get_text(const char* id) { return out(text(in(id), "text")); }

EXPORT char* UP_UIView_alloc_initWithFrame_(const char* cls, const char* frame) {
	string id = make(in(cls));
	objs[id].p["frame"] = in(frame);
	return out(id);
}

EXPORT void UP_UILabel_set_text(const char* id, const char* v) { objs[in(id)].p["text"] = v ? q(v) : "null"; }
SET_NUMBER(UP_UILabel_set_textAlignment, "textAlignment", int)

GET_OBJECT(UP_UIPickerView_get_dataSource, "dataSource")
SET_OBJECT(UP_UIPickerView_set_dataSource, "dataSource")
GET_OBJECT(UP_UIPickerView_get_delegate, "delegate")
SET_OBJECT(UP_UIPickerView_set_delegate, "delegate")
EXPORT int UP_UIPickerView_get_numberOfComponents(const char* id) { return components(in(id)); }

EXPORT int UP_UIPickerView_selectedRowInComponent_(const char* id, int component) {
	auto& sel = objs[in(id)].selected;
	return sel.count(component) ? sel[component] : -1;
}

HANDLER(UP_UIPickerViewDataSource_set__numberOfComponentsInPickerView__handler, "numberOfComponentsInPickerView:")
HANDLER(UP_UIPickerViewDataSource_set__pickerView_numberOfRowsInComponent__handler, "pickerView:numberOfRowsInComponent:")
HANDLER(UP_UIPickerViewDelegate_set__pickerView_didSelectRow_inComponent__handler, "pickerView:didSelectRow:inComponent:")
HANDLER(UP_UIPickerViewDelegate_set__pickerView_rowHeightForComponent__handler, "pickerView:rowHeightForComponent:")
HANDLER(UP_UIPickerViewDelegate_set__pickerView_titleForRow_forComponent__handler, "pickerView:titleForRow:forComponent:")
HANDLER(UP_UIPickerViewDelegate_set__pickerView_viewForRow_forComponent_reusingView__handler, "pickerView:viewForRow:forComponent:reusingView:")
HANDLER(UP_UIPickerViewDelegate_set__pickerView_widthForComponent__handler, "pickerView:widthForComponent:")

SET_NUMBER(UP_UIImagePickerController_set_sourceType, "sourceType", unsigned)
SET_NUMBER(UP_UIImagePickerController_set_cameraDevice, "cameraDevice", unsigned)
GET_OBJECT(UP_UIImagePickerController_get_delegate, "delegate")
SET_OBJECT(UP_UIImagePickerController_set_delegate, "delegate")
HANDLER(UP_UIImagePickerControllerDelegate_set__imagePickerController_didFinishPickingMediaWithInfo__handler, "imagePickerController:didFinishPickingMediaWithInfo:")
HANDLER(UP_UIImagePickerControllerDelegate_set__imagePickerControllerDidCancel__handler, "imagePickerControllerDidCancel:")

SET_OBJECT(UP_UIWebView_set_delegate, "delegate")
HANDLER(UP_UIWebViewDelegate_set__webView_didFailLoadWithError__handler, "webView:didFailLoadWithError:")
HANDLER(UP_UIWebViewDelegate_set__webView_shouldStartLoadWithRequest_navigationType__handler, "webView:shouldStartLoadWithRequest:navigationType:")
HANDLER(UP_UIWebViewDelegate_set__webViewDidFinishLoad__handler, "webViewDidFinishLoad:")
HANDLER(UP_UIWebViewDelegate_set__webViewDidStartLoad__handler, "webViewDidStartLoad:")

// ---- the driver: what the device's user or the OS does

EXPORT void DRV_post(const char* name, const char* sender, const char* userInfo) {
	post(in(name), in(sender), userInfo ? userInfo : "null");
}

EXPORT void DRV_setBattery(float newLevel, int newState) {
	bool levelChanged = newLevel != level, stateChanged = newState != state;
	level = newLevel;
	state = newState;
	if (monitoring && levelChanged) post("UIDeviceBatteryLevelDidChangeNotification", device, "null");
	if (monitoring && stateChanged) post("UIDeviceBatteryStateDidChangeNotification", device, "null");
}

EXPORT void DRV_setModel(const char* model) { objs[device].p["model"] = q(in(model)); }
EXPORT void DRV_setKeyWindow(const char* window) { keyWindow = in(window); }
SET_OBJECT(DRV_setRootViewController, "rootViewController")
EXPORT void DRV_type(const char* field, const char* s) { objs[in(field)].p["text"] = q(text(in(field), "text") + in(s)); }

// The info holds an image made from the file; false when the file can't be read.
EXPORT int DRV_pick(const char* picker, const char* path) {
	std::ifstream file(in(path), std::ios::binary | std::ios::ate);
	if (!file) return 0;
	string image = make("UIImage");
	objs[image].p["path"] = q(in(path));
	objs[image].p["bytes"] = num(double(file.tellg()));
	string info = "{\"UIImagePickerControllerMediaType\":\"public.image\",\"UIImagePickerControllerOriginalImage\":" + objRef(image) + "}";
	ask(uuidOf(prop(in(picker), "delegate")), "imagePickerController:didFinishPickingMediaWithInfo:", "{\"picker\":" + q(in(picker)) + ",\"info\":" + q(info) + "}");
	return 1;
}

EXPORT void DRV_cancel(const char* picker) {
	ask(uuidOf(prop(in(picker), "delegate")), "imagePickerControllerDidCancel:", "{\"picker\":" + q(in(picker)) + "}");
}

// Selects the row when the data source has it, and tells the delegate.
EXPORT int DRV_selectRow(const char* picker, int row, int component) {
	string pv = in(picker);
	if (component < 0 || component >= components(pv) || row < 0 || row >= rows(pv, component)) return 0;
	objs[pv].selected[component] = row;
	ask(uuidOf(prop(pv, "delegate")), "pickerView:didSelectRow:inComponent:", pickerArgs(pv, component) + ",\"row\":" + num(row) + "}");
	return 1;
}

// The user follows a link: the delegate may refuse; a load finishes for a file that exists and
// fails for anything else (this device is offline). Returns whether the load started.
EXPORT int DRV_followLink(const char* webView, const char* url, int navigationType) {
	string wv = in(webView), u = in(url), d = uuidOf(prop(wv, "delegate")), request = make("NSURLRequest");
	objs[request].p["URL"] = q(u);
	J go;
	string args = "{\"webView\":" + q(wv);
	if (ask(d, "webView:shouldStartLoadWithRequest:navigationType:", args + ",\"request\":" + q(request) + ",\"navigationType\":" + num(navigationType) + "}", &go) && !go.n)
		return 0;
	ask(d, "webViewDidStartLoad:", args + "}");
	int code = 0;
	string description;
	if (u.rfind("file://", 0) == 0) {
		if (!std::ifstream(u.substr(7))) { code = -1100; description = "The requested URL was not found on this server."; }
	} else if (u.rfind("http://", 0) == 0 || u.rfind("https://", 0) == 0) { code = -1009; description = "The Internet connection appears to be offline."; }
	else { code = -1002; description = "unsupported URL"; }
	if (!code) { ask(d, "webViewDidFinishLoad:", args + "}"); return 1; }
	string error = make("NSError");
	objs[error].p["domain"] = q("NSURLErrorDomain");
	objs[error].p["code"] = num(code);
	objs[error].p["localizedDescription"] = q(description);
	ask(d, "webView:didFailLoadWithError:", args + ",\"error\":" + q(error) + "}");
	return 1;
}

EXPORT char* DRV_describe(const char* id) { return out(objs.count(in(id)) ? describe(in(id)) : "null"); }
