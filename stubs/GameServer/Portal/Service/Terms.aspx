{"Terms":"http://notice.portal.example:10015/Service/Terms.html","Privacy":"http://notice.portal.example:10015/Service/Privacy.html","Cancel":""}
