{"Event":{"Count":"0","List":[]},"Notice2":"http://notice.portal.example:10015/Service/Board.aspx","Notice":{"Count":"0","List":[]}}
