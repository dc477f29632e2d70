// The PWA's cache: DeployBC names it and lists the forms' views ('View1','View2',) when it adds them to the project.
var CACHE_NAME = '#REPLACE_FORM_CACHE_NAME#';
var FORM_VIEWS = [#REPLACE_FORM_VIEWS#];

self.addEventListener('install', function (event) {
    event.waitUntil(caches.open(CACHE_NAME).then(function (cache) {
        return cache.addAll(FORM_VIEWS.map(function (view) { return '/' + view; }));
    }));
});

self.addEventListener('fetch', function (event) {
    event.respondWith(caches.match(event.request).then(function (response) {
        return response || fetch(event.request);
    }));
});
